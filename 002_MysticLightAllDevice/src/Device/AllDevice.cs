/*
 * Coordinates RGB lighting across many device drivers from one object. It holds one driver
 * instance, one connection flag and one lock object per device, and exposes style methods that
 * turn a game event into colour writes. Init_AllDevice opens the drivers and reads the board model
 * through WMI, then CheckConnect fills the flags; most later writes are skipped for a device whose
 * flag is false. Most Set_Style_* calls abort the running style thread, record the style as JSON
 * in the registry when IsServer is set, store their colours in fields and start a new thread. That
 * thread's IlluminationMonitor_* routine fans the writes out through the Set_LED_*_Thread methods,
 * one short-lived thread per device. The IsHotKeyWorking and IsHpBarWorking flags hand the
 * keyboard devices and MPG_Front to the per-key and HP-bar paths, and style writes then leave
 * those devices alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MLModule;
using MysticLight_AllDevice.Device;
using System.Management;
using Microsoft.Win32;
using System.Web.Script.Serialization;
using System.Security;

namespace MysticLight_AllDevice.Device
{
    /// <summary>
    /// The constructor subscribes to the static CWatcher.SupportDeviceArrived event and starts the
    /// watcher, and the finalizer calls Close_AllDevice. A second instance therefore adds a second
    /// handler to the same static event. The four busy counters used by the per-key and HP-bar
    /// paths are static, so every instance shares them, while the lock objects and connection flags
    /// belong to each instance.
    /// </summary>
    public class AllDevice
    {
        // 增加延遲避免一進入就執行的ED Bug
        const int DelayEachStyle = 100;

        /// <summary>
        /// These numbers are stored as CurrentStyle and as DemoSync.Style in the registry JSON;
        /// each Set_Style_* method writes its own member. The number is part of the stored value,
        /// so renumbering a member changes what is recorded for that style.
        /// </summary>
        public enum Enum_Styles : int
        {
            Off = 0,
            Static = 1,
            Breath = 2,
            Flashing = 3,
            Stealth = 4,
            Synchorization = 5,
            HeadShot = 6,
            SpecialKill = 7,
            GhostArrows = 8,
            AnimusLogin = 9,
            LevelUp = 10,
            ShieldBreak = 11,
            AnimusPulse = 12,
            LowHP = 13,
            Assassination = 14,
            MonitorPixel = 15,
            ColorShift = 16,
            Meditation = 17,
            Sailing = 18,
            Burn = 19,
            Poison = 20,
            BulletTime = 21,
            Aim1 = 22,
            Aim2 = 23,
            SpartaKick = 24,
            ShadowOfNyx = 25,
            OverpowerMove = 26,
            Circle = 27,
            // 只有GE73 NPC Version
            debuff_death = 28,
            cast_loot = 29,
            debuff_low_oxygen = 30,
            basic_warrior = 31,
            sta_alert = 32,
            basic_hunter = 33,
            atk_parry = 34,
            SpecialSkill = 35,
            Rainbow = 36,
            StaticWithOutKeyboard = 37,
            // 只有GE73 NPC Version & MB_7B17
            sta_high_lv_npc = 38,
            basic_health = 39,
            basic_assassin = 40,
        }

        /// <summary>
        /// Input codes for Set_Style_AssassinCreedOdyssey, which maps fifteen of these twenty
        /// members to a Set_Style_* call. sta_head_shot, cast_synchronization, atk_predator_shot,
        /// atk_predator_shot_target and buff_speed_boost have no case there and change nothing.
        /// </summary>
        public enum Enum_Styles_AssassinCreedOdyssey : int
        {
            login = 0,
            loading = 1,
            animation = 2,
            sta_level_up = 3,
            sta_low_hp = 4,
            sta_stealth = 5,
            sta_head_shot = 6,
            cast_animus_pulse = 7,
            cast_meditate_night = 8,
            cast_meditate_day = 9,
            cast_synchronization = 10,
            atk_predator_shot = 11,
            atk_predator_shot_target = 12,//閃亮點
            atk_kick = 13,
            atk_assassinate = 14,
            atk_parry = 15,
            buff_speed_boost = 16,//轉圈圈
            buff_shoot_bonus = 17,
            debuff_fire = 18,
            debuff_poison = 19,//狂閃跑很兇
        }

        // 指定要改變燈光的設備
        public enum Enum_SupportDevices : int
        {
            /// <summary>
            /// All_Device (0) is the broadcast value. Every Set_LED_* switch and the style loops
            /// enumerate this enum with Enum.GetValues, which returns the members in ascending
            /// order 1 to 22 after 0. Adding a member therefore adds it to every fan-out, and a
            /// member with no case in a given switch falls to that switch's default and does
            /// nothing.
            /// </summary>
            All_Device = 0,
            MS_7B17 = 1,
            B926 = 2,
            GE73 = 3,
            GK80 = 4,
            GM70 = 5,
            GM50 = 6,
            GH70 = 7,
            MPG_Front = 8,
            FrozrXL = 9,
            MS4425 = 10,
            HyperX_Pradator = 11,
            RTX2080_TRIO = 12,
            MS_7B10 = 13,
            GK50LP = 14,
            MBSIO = 15,
            MBSIOEC = 16,
            MBRenesas = 17,
            CorsairDRAM = 18,
            CorsairProDRAM = 19,
            GSkillTirdentZ = 20,
            PATRIOT = 21,
            VColor_Skywalker = 22,
        }

        // 指定要改變燈光的設備
        public enum Enum_VALLARADevices : int
        {
            /// <summary>
            /// Shares its numbers with Enum_SupportDevices for every member both enums have, but
            /// has no entry for 5 (GM70). In the shown code only its All_Device member is read, as
            /// the comparison value in Set_LED_Static_Thread and Set_LED_Breath_Thread.
            /// </summary>
            All_Device = 0,
            MS_7B17 = 1,
            // The name CWatcher and GameLink give the 7B17 board family (CWatcher scans
            // MB_7B17_LED.SupportList under it), so it shares MS_7B17's number and an arrival
            // reopens that board.
            MB_Z390 = MS_7B17,
            B926 = 2,
            GE73 = 3,
            GK80 = 4,
            GM50 = 6,
            GH70 = 7,
            MPG_Front = 8,
            FrozrXL = 9,
            MS4425 = 10,
            HyperX_Pradator = 11,
            RTX2080_TRIO = 12,
            MS_7B10 = 13,
            GK50LP = 14,
            MBSIO = 15,
            MBSIOEC = 16,
            MBRenesas = 17,
            CorsairDRAM = 18,
            CorsairProDRAM = 19,
            GSkillTirdentZ = 20,
            PATRIOT = 21,
            VColor_Skywalker = 22,
            // Devices GameLink groups but this library does not drive. Their numbers are not in
            // Enum_SupportDevices, so GetSupportPNPDeviceID gives "Do not support" for them and
            // CWatcher never reports them.
            SCARIII = 23,
            MB_X570 = 24,
            SCARIIIPUSB_SSLeft = 25,
            SCARIIIPUSB_SSRight = 26,
            SCARIIIPUSB_EPIC = 27,
            VGA_6600XT = 28,
            CB_CooperBar = 29,
            MB_Z490ACEBERIL = 30,
            MonitorDisable = 31,
        }

        // 自定義RGB結構，用來歸納燈效RGB顏色參數
        struct RGB
        {
            /// <summary>
            /// A mutable value type. The RGB_* fields below are changed in place with RGB_X.R = r,
            /// which works because they are fields; copying one into a local and changing the copy
            /// would leave the field untouched.
            /// </summary>
            internal byte R;
            internal byte G;
            internal byte B;


            public RGB(byte r, byte g, byte b)
            {
                R = r;
                G = g;
                B = b;
            }
        }

        // 存儲RGB預設值
        RGB RGB_AnimusLogin = new RGB(255, 128, 0);
        /// <summary>
        /// Each RGB_* field holds the last colour passed to its Set_Style_* method, starting from
        /// the value listed here. The style method writes the field before Thread.Start, so the
        /// routine started by that call reads this call's colour after its DelayEachStyle pause.
        /// </summary>
        RGB RGB_BulletTime = new RGB(255, 128, 0);
        RGB RGB_debuff_death = new RGB(255, 0, 0);
        RGB RGB_cast_loot = new RGB(255, 128, 0);
        RGB RGB_debuff_low_oxygen = new RGB(255, 255, 255);
        RGB RGB_basic_warrior = new RGB(255, 0, 0);
        RGB RGB_HeadShot = new RGB(255, 0, 0);
        RGB RGB_Meditation = new RGB(255, 0, 0);
        RGB RGB_SpecialSkill = new RGB(255, 255, 255);
        RGB RGB_Aim1 = new RGB(255, 255, 255);
        RGB RGB_Aim2 = new RGB(255, 0, 0);
        RGB RGB_Stealth = new RGB(255, 255, 255);
        RGB RGB_StaticWithOutKeyboard = new RGB(255, 255, 255);
        RGB RGB_Assassination = new RGB(255, 255, 255);
        RGB RGB_sta_alert = new RGB(255, 0, 0);
        RGB RGB_basic_hunter = new RGB(255, 128, 0);
        RGB RGB_atk_parry = new RGB(255, 0, 0);
        RGB RGB_LowHP = new RGB(255, 0, 0);
        RGB RGB_sta_high_lv_npc = new RGB(255, 0, 0);
        RGB RGB_AnimusPulse = new RGB(255, 255, 255);
        RGB RGB_basic_health = new RGB(200, 255, 0);
        RGB RGB_basic_assassin = new RGB(255, 255, 255);
        RGB RGB_LevelUp = new RGB(255, 128, 0);
        RGB RGB_Synchorization = new RGB(255, 255, 255);
        RGB RGB_SpartaKick = new RGB(0, 0, 255);
        RGB RGB_GhostArrows = new RGB(255, 0, 0);
        RGB RGB_ShadowOfNyx = new RGB(255, 255, 255);
        RGB RGB_OverpowerMove = new RGB(255, 128, 0);
        RGB RGB_Circle = new RGB(255, 255, 255);
        RGB RGB_Static = new RGB(255, 255, 255);
        RGB RGB_Flashing = new RGB(255, 255, 255);
        RGB RGB_Breath = new RGB(255, 255, 255);

        /// <summary>
        /// Holds the four characters after "MS-" in the board product string, written by
        /// Init_AllDevice; MB_Model_hex holds their hexadecimal value. Both keep "" and 0 if the
        /// product has no "MS-" or the parse throws. MB_Model_hex reaches the 7B10 driver as a
        /// ushort in Init_AllDevice, Init_Device and CheckConnect.
        /// </summary>
        string MB_Model_String = "";
        int MB_Model_hex;
        /// <summary>
        /// Receives the style name from most Set_Style_* methods and the init and close markers.
        /// Set_Style_Static, Set_Style_StaticWithOutKeyboard and Set_Style_Rainbow write no line.
        /// </summary>
        LogWriter logw = new LogWriter("AllDevice_Log.txt");

        /// <summary>
        /// When true, each Set_Style_* serialises a DemoSync for the chosen style into the registry
        /// value "Value" through CRegistry.SetKeyValue before any lighting starts. Setting it to
        /// false skips only that write; the lighting path is unchanged.
        /// </summary>
        public bool IsServer = true;
        /// <summary>
        /// Init_AllDevice calls GetWMI and Init_MB on this driver before its own code reads
        /// MB_Info.Product, both for the model parse and for the B928 and B918 tests in
        /// CheckConnect.
        /// </summary>
        public Class_Fun_MB Device_MBDriver = new Class_Fun_MB();

        #region Create Device Class Object
        /// <summary>
        /// One driver instance per device, built together with the AllDevice object. Several DRAM
        /// kinds have no instance here and are driven through static classes in the Set_LED_*
        /// switches. GM70 is opened and probed through static members, while its instance is used
        /// only for the style writes.
        /// </summary>
        public MysticLight_AllDevice.Device.DRAM.DRAM_Control Device_DRAM_Control = new Device.DRAM.DRAM_Control();
        public MysticLight_AllDevice.Device.Keyboard.GK80.GK7080 Device_GK80 = new Device.Keyboard.GK80.GK7080();
        public MysticLight_AllDevice.Device.MB_Z390.MB_7B17_LED Device_7B17 = new Device.MB_Z390.MB_7B17_LED();
        public MysticLight_AllDevice.Device.MB_Z390.PELRAVEL_7B10Led Device_7B10 = new Device.MB_Z390.PELRAVEL_7B10Led();
        public MysticLight_AllDevice.Device.MB_Z390.PELRAVEL_B926_LED Device_B926 = new Device.MB_Z390.PELRAVEL_B926_LED();
        public MysticLight_AllDevice.Device.Mouse.GM70.Class_GM70 Device_GM70 = new Device.Mouse.GM70.Class_GM70();
        public MysticLight_AllDevice.Device.Mouse.GM50.Class_GM50 Device_GM50 = new Device.Mouse.GM50.Class_GM50();
        public MysticLight_AllDevice.Device.Headset.GH70 Device_GH70 = new Device.Headset.GH70();
        public MysticLight_AllDevice.Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync Device_FanXL = new Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync();
        public MysticLight_AllDevice.Device.CPU_FAN.MS4425.Nuvoton_MS4425_CPUFAN Device_MS4425 = new Device.CPU_FAN.MS4425.Nuvoton_MS4425_CPUFAN();
        public MysticLight_AllDevice.Device.GPU.RTX2080_TRIO.RTX2080_TRIO Device_TRIO = new GPU.RTX2080_TRIO.RTX2080_TRIO();
        public MysticLight_AllDevice.Device.DRAM.HyperX_Pradator.HyperX_Pradator Device_Pradator = new Device.DRAM.HyperX_Pradator.HyperX_Pradator();
        public MysticLight_AllDevice.Device.NB.GE73.PELRAVEL_NB_GE73 Device_GE73 = new Device.NB.GE73.PELRAVEL_NB_GE73();
        public MysticLight_AllDevice.Device.Monitor.MPG.PELRAVEL_MLC Device_MPG = new Device.Monitor.MPG.PELRAVEL_MLC();
        public MysticLight_AllDevice.Device.Keyboard.GK50LP.Class_GK50LP Device_GK50LP = new Device.Keyboard.GK50LP.Class_GK50LP();
        public MysticLight_AllDevice.Device.MB_SIO.MB_SIO_LED Device_MBSIO = new Device.MB_SIO.MB_SIO_LED();
        public MysticLight_AllDevice.Device.MB_SIO.MB_SIOEC_LED Device_MBSIOEC = new Device.MB_SIO.MB_SIOEC_LED();
        public MysticLight_AllDevice.Device.MB_Renesas.MB_Renesas_LED Device_MBRenesas = new Device.MB_Renesas.MB_Renesas_LED();
        #endregion

        #region Connect State & Locks
        /// <summary>
        /// All flags start false and are set only by CheckConnect. Every Set_LED_* case except
        /// RTX2080_TRIO tests its flag inside the device lock, so before the first CheckConnect
        /// those writes do nothing.
        /// </summary>
        bool IsConnected_GM70;
        bool IsConnected_GK80;
        bool IsConnected_7B17;
        bool IsConnected_7B10;
        bool IsConnected_B926;
        bool IsConnected_GM50;
        bool IsConnected_GH70;
        bool IsConnected_FrozrXL;
        bool IsConnected_MS4425;
        bool IsConnected_GE73;
        bool IsConnected_MPG;
        bool IsConnected_HyperX_Pradator;
        bool IsConnected_GK50LP;
        bool IsConnected_MBSIO;
        bool IsConnected_MBSIOEC;
        bool IsConnected_MBRenesas;
        bool IsConnected_CorsairDRAM;
        bool IsConnected_CorsairProDRAM;
        bool IsConnected_GSkill_TirdentZ;
        bool IsConnected_PATRIOT;
        bool IsConnected_VColor_Skywalker;

        /// <summary>
        /// One monitor per device, so that writes from the many short-lived threads started by the
        /// Set_LED_*_Thread methods reach a given device one at a time. Different devices use
        /// different objects, so one slow device does not hold up another. The per-key and HP-bar
        /// paths take the same objects and also wait for style writes to the same device.
        /// </summary>
        object Lock_MS_7B10 = new object();
        object Lock_MS_7B17 = new object();
        object Lock_B926 = new object();
        object Lock_GE73 = new object();
        object Lock_GK80 = new object();
        object Lock_GM70 = new object();
        object Lock_GM50 = new object();
        object Lock_GH70 = new object();
        object Lock_MPG = new object();
        object Lock_FrozrXL = new object();
        object Lock_MS4425 = new object();
        object Lock_HyperX_Pradator = new object();
        object Lock_RTX2080_TRIO = new object();
        object Lock_GK50LP = new object();
        object Lock_MBSIO = new object();
        object Lock_MBSIOEC = new object();
        object Lock_MBRenesas = new object();
        object Lock_CorsairDRAM = new object();
        object Lock_CorsairProDRAM = new object();
        object Lock_GSkillTirdentZ = new object();
        object Lock_PATRIOT = new object();
        object Lock_VColor_Skywalker = new object();

        /// <summary>
        /// Busy counters for Interlocked.CompareExchange, where 0 means free and 1 means a write is
        /// running. A caller that finds 1 drops its update instead of waiting, so during a burst of
        /// per-key or HP-bar frames only the frames that arrive while the device is idle are
        /// written.
        /// </summary>
        static int Lock_HpBar_MPGIsUsed;
        static int Lock_PerKey_GK80IsUsed;
        static int Lock_PerKey_GE73IsUsed;
        static int Lock_PerKey_GK50LPIsUsed;
        #endregion

        /// <summary>
        /// The handler is attached before the watcher starts, so an arrival raised right after
        /// StartWatcher still reaches it. Such an arrival can run Init_Device before Init_AllDevice
        /// has parsed the board model, in which case the 7B10 path receives MB_Model_hex still at
        /// 0.
        /// </summary>
        public AllDevice()
        {
            CWatcher.SupportDeviceArrived += new EventHandler(SupportDeviceArrived_EventHanlder);
            CWatcher.StartWatcher();
        }

        /// <summary>
        /// Runs Close_AllDevice on the finalizer thread when the object is collected. Nothing marks
        /// the object as closed, so an explicit Close_AllDevice followed by collection runs the
        /// close sequence a second time.
        /// </summary>
        ~AllDevice()
        {
            Close_AllDevice();
        }

        #region CheckConnect
        /// <summary>
        /// Refreshes every IsConnected_* flag by asking each driver, mostly through static probes,
        /// and copies the DRAM results from Device_DRAM_Control. Counts become flags through &gt;=
        /// 1 (GK80, GM50, MPG) or &gt; 0 (HyperX_Pradator). The MBSIOEC and MBRenesas flags come
        /// only from a substring test on the product name, with no hardware probe.
        /// </summary>
        public void CheckConnect()
        {
            IsConnected_GM70 = MysticLight_AllDevice.Device.Mouse.GM70.Class_GM70.activatingDevice(0);
            IsConnected_GK80 = MysticLight_AllDevice.Device.Keyboard.GK80.GK7080.IsDeviceConnect_GK70AndGK80() >= 1;
            // Receives MB_Model_hex, so before Init_AllDevice has parsed the board model this
            // probe is given 0.
            IsConnected_7B10 = MysticLight_AllDevice.Device.MB_Z390.PELRAVEL_7B10Led.IsDeviceConnect((ushort)(MB_Model_hex));
            IsConnected_7B17 = MysticLight_AllDevice.Device.MB_Z390.MB_7B17_LED.IsDeviceConnect();
            IsConnected_B926 = MysticLight_AllDevice.Device.MB_Z390.PELRAVEL_B926_LED.IsDeviceConnect();
            IsConnected_GM50 = MysticLight_AllDevice.Device.Mouse.GM50.Class_GM50.IsDeviceConnect() >= 1;
            IsConnected_GH70 = MysticLight_AllDevice.Device.Headset.GH70.IsGH70Connect();
            IsConnected_FrozrXL = MysticLight_AllDevice.Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync.IsDeviceConnect();
            IsConnected_MS4425 = MysticLight_AllDevice.Device.CPU_FAN.MS4425.Nuvoton_MS4425_CPUFAN.IsDeviceConnect();
            IsConnected_GE73 = MysticLight_AllDevice.Device.NB.GE73.PELRAVEL_NB_GE73.IsDeviceConnect();
            IsConnected_MPG = MysticLight_AllDevice.Device.Monitor.MPG.PELRAVEL_MLC.IsDeviceConnect() >= 1;
            // Unlike the neighbouring probes, this reads the ConnectedDeviceNumber property of the
            // Device_Pradator instance rather than calling a probe method.
            IsConnected_HyperX_Pradator = (Device_Pradator.ConnectedDeviceNumber > 0);
            IsConnected_GK50LP = MysticLight_AllDevice.Device.Keyboard.GK50LP.Class_GK50LP.IsDeviceConnect();
            IsConnected_MBSIO = MB.SupportLED();
            // A product string containing "B928" or "B918" counts as connected for these two board
            // drivers. A product containing neither leaves both flags false.
            IsConnected_MBSIOEC = Device_MBDriver.MB_Info.Product.Contains("B928");
            IsConnected_MBRenesas = Device_MBDriver.MB_Info.Product.Contains("B918");

            // 檢測是否連接
            Device_DRAM_Control.CheckDRAMConnected();
            // CheckDRAMConnected runs just above, so these five booleans reflect this probe rather
            // than an earlier one.
            IsConnected_CorsairDRAM = Device_DRAM_Control.bCorsairDRAM;
            IsConnected_CorsairProDRAM = Device_DRAM_Control.bCorsairProDRAM;
            IsConnected_GSkill_TirdentZ = Device_DRAM_Control.bGSKILLDRAM;
            IsConnected_PATRIOT = Device_DRAM_Control.bPATRIOTDRAM;
            IsConnected_VColor_Skywalker = Device_DRAM_Control.bVCOLOR;
        }
        #endregion
        #region Init
        /// <summary>
        /// Opens everything in one pass: board information from WMI, the model parse, each driver's
        /// Init, a version check for two board models, the DRAM and graphics libraries, and finally
        /// CheckConnect. It ends with a one-second sleep on the caller's thread, so the call blocks
        /// for at least that long.
        /// </summary>
        public void Init_AllDevice()
        {
            // 取得MB資訊
            Device_MBDriver.GetWMI();
            Device_MBDriver.Init_MB();
            // Example: a product "MS-ABCD" gives "ABCD" and MB_Model_hex 0xABCD = 43981. With
            // fewer than four characters after the marker, Substring throws; a group that is not
            // hex makes Convert.ToInt32 throw after MB_Model_String has already been set. The
            // empty catch keeps whatever was set before the throw, and initialisation carries on.
            try
            {
                if (Device_MBDriver.MB_Info.Product.IndexOf("MS-") >= 0)
                {
                    MB_Model_String = Device_MBDriver.MB_Info.Product.Substring(Device_MBDriver.MB_Info.Product.IndexOf("MS-") + 3, 4);
                    MB_Model_hex = Convert.ToInt32(MB_Model_String, 16);
                }
            }
            catch { }

            // 開啟設備
            Device_GK80.Init(2944, 1); // 2944 == 0x0B80              
            // GK80 first gets Init with fixed arguments and then Init_GK70AndGK80. Init_Device for
            // GK80 repeats only the second call.
            Device_GK80.Init_GK70AndGK80();
            // Depends on the model parse above. The ushort cast keeps the low 16 bits, which hold
            // any four-hex-digit value in full.
            Device_7B10.Init((ushort)MB_Model_hex);
            Device_7B17.Init();
            Device_B926.Init();
            // GM70 is opened through a static scan rather than through the Device_GM70 instance.
            MysticLight_AllDevice.Device.Mouse.GM70.Class_GM70.scaningConnectedDevices();
            Device_GM50.Init(1);
            Device_GH70.Init();//耳機
            Device_FanXL.Init();
            Device_MS4425.Init();
            Device_GE73.Init();
            Device_MPG.Init();
            Device_GK50LP.Init();

            // MB_Model_String is either "" or exactly four characters, so Contains here works as
            // an equality test against B926 or B928.
            if (MB_Model_String.Contains("B926") || MB_Model_String.Contains("B928"))
            {
                MB.CheckMBVersion("MS-" + MB_Model_String, "1.", "", "T");
            }
            MB.InitialDDRTIMING();
            Device_Pradator.IsConnected();

            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Initial();
            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Init();

            // NDA_Initialize runs before NDA_GetGPUCounts, and Close_AllDevice pairs it with
            // NDA_Unload. The count lands in this local only.
            long gpuCounts = 0;
            //初始化
            Class_NDA.NDA_Initialize();
            //取得獨立顯示卡個數
            Class_NDA.NDA_GetGPUCounts(out gpuCounts);

            // Flags are set only here, after every Init call above. Until this line, every
            // flag-gated Set_LED_* case skips its device.
            CheckConnect();
            logw.Log_Write("=============== Init_AllDevice ================");
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Stops the style thread first, so no IlluminationMonitor routine issues writes while
        /// drivers close. It then stops the watcher, so no arrival reopens a device during
        /// shutdown, and only then closes the drivers. Set_StopThread aborts only the style thread
        /// and the GK80 thread; per-device threads started by the Set_LED_*_Thread methods are left
        /// to finish on their own.
        /// </summary>
        public void Close_AllDevice()
        {
            Set_StopThread();
            CWatcher.StopWatcher();
            Device_MBDriver.CloseLEDControl(false);
            MB.ReleaseDll();
            Class_NDA.NDA_Unload();
            Device_GK80.CloseDevice();
            Device_7B10.CloseDevice();
            Device_7B17.CloseDevice();
            Device_B926.CloseDevice();
            Device_GM50.CloseDevice();
            Device_GH70.CloseDevice();
            Device_FanXL.CloseDevice();
            Device_MS4425.CloseDevice();
            Device_GE73.CloseDevice();
            Device_MPG.CloseDevice(255);
            Device_GK50LP.CloseDevice();
            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Close();
            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Release();
            logw.Log_Write("=============== Close_AllDevice ===============");
        }
        #endregion

        #region CWatcher
        /// <summary>
        /// CWatcher passes the device number as the sender, so the cast to int requires a boxed int
        /// there; any other sender type throws InvalidCastException inside the event. The device is
        /// reopened before CheckConnect, so the refreshed flag sees the opened driver. The final
        /// pause runs on whichever thread raised the event.
        /// </summary>
        void SupportDeviceArrived_EventHanlder(object sender, EventArgs e)
        {
            Init_Device((int)sender);
            CheckConnect();
            Thread.Sleep(DelayEachStyle);
        }
        #endregion

        /// <summary>
        /// Maps a device number to the identifier string used for it. GM70, RTX2080_TRIO, the three
        /// board LED drivers, the DRAM kinds other than HyperX_Pradator, and All_Device have no
        /// case and get "Do not support".
        /// </summary>
        internal static string GetSupportPNPDeviceID(int SupportDevices)
        {
            string SupportPNPDeviceID = "";
            switch (SupportDevices)
            {
                case (int)Enum_SupportDevices.MS_7B10:
                    string strProduct = "";
                    // Queries Win32_BaseBoard through WMI and keeps the product of the last row
                    // returned. The PID part is the four characters after "MS-" in that product,
                    // so this case follows the installed board rather than a fixed string.
                    ManagementObjectSearcher mt = new ManagementObjectSearcher("select * from Win32_baseboard");
                    foreach (ManagementObject mo in mt.Get())
                    {
                        // 判斷主機板型號
                        strProduct = (string)mo["Product"];
                        strProduct = strProduct.Substring(strProduct.IndexOf("MS-") + 3, 4);
                    }
                    SupportPNPDeviceID = "VID_1462&PID_" + strProduct;

                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    SupportPNPDeviceID = "VID_1462&PID_7B17";
                    break;
                case (int)Enum_SupportDevices.B926:
                    SupportPNPDeviceID = "VID_1462&PID_B926";
                    break;
                case (int)Enum_SupportDevices.GE73:
                    SupportPNPDeviceID = "VID_1038&PID_1122"; // PELRAVEL GE73
                    break;
                case (int)Enum_SupportDevices.GK80:
                    SupportPNPDeviceID = "VID_0D22&PID_0B";
                    break;
                case (int)Enum_SupportDevices.GM50:
                    SupportPNPDeviceID = "VID_0DB0&PID_0D50";
                    break;
                case (int)Enum_SupportDevices.GH70:
                    SupportPNPDeviceID = "VID_0D22&PID_2871";
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    SupportPNPDeviceID = "VID_1038&PID_112"; // MPG 271QR           
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    SupportPNPDeviceID = "VID_1FC9&PID_000B"; // CPU FAN Front
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    SupportPNPDeviceID = "VID_0DB0&PID_48D1";
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    SupportPNPDeviceID = "VID_0DB0&PID_0B5B";
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    // Unlike the other cases, this returns a device name instead of a VID and PID
                    // pair.
                    SupportPNPDeviceID = "HyperX Predator DDR4 RGB";
                    break;
                default:
                    SupportPNPDeviceID = "Do not support";
                    break;
            }

            return SupportPNPDeviceID;
        }

        // 設備外部接口
        #region 靜態燈效
        public void Init_Device(int deviceNumber)
        {
            // Reopens one device, or every device when given All_Device. Each case repeats the
            // matching step of Init_AllDevice, except that GK80 skips Init(2944, 1) and
            // HyperX_Pradator runs only MB.InitialDDRTIMING without Device_Pradator.IsConnected.
            // Numbers with no case, such as the board LED and most DRAM ones, return at once.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    // Recurses once per member other than All_Device, so the broadcast value never
                    // recurses into itself.
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Init_Device((int)item);
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:
                    Device_GE73.Init();
                    break;
                case (int)Enum_SupportDevices.GK80:
                    Device_GK80.Init_GK70AndGK80();
                    break;
                case (int)Enum_SupportDevices.MS_7B10:
                    Device_7B10.Init((ushort)MB_Model_hex);
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    Device_7B17.Init();
                    break;
                case (int)Enum_SupportDevices.B926:
                    Device_B926.Init();
                    break;
                case (int)Enum_SupportDevices.GM70:
                    MysticLight_AllDevice.Device.Mouse.GM70.Class_GM70.scaningConnectedDevices();
                    break;
                case (int)Enum_SupportDevices.GM50:
                    Device_GM50.Init(1);
                    break;
                case (int)Enum_SupportDevices.GH70:
                    Device_GH70.Init();//耳機
                    break;

                case (int)Enum_SupportDevices.FrozrXL:
                    Device_FanXL.Init();
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    Device_MS4425.Init();
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    // Repeats the graphics library initialisation pair from Init_AllDevice; the
                    // count again goes into a local only.
                    long gpuCounts = 0;
                    //初始化
                    Class_NDA.NDA_Initialize();
                    //取得獨立顯示卡個數
                    Class_NDA.NDA_GetGPUCounts(out gpuCounts);
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    MB.InitialDDRTIMING();
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    Device_MPG.Init();
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    Device_GK50LP.Init();
                    break;
                default:
                    return;
            }
        }

        /// <summary>把JSON字串連同型別還原為物件。</summary>
        protected static T JavaScriptDeserialize<T>(string jsonString)
        {
            //還原物件必須添加引用 System.Web.Extensions.dll。
            System.Web.Script.Serialization.JavaScriptSerializer JavaScriptSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            //包含命名空間 System.Web.Script.Serialization。
            T JavaScriptObject = JavaScriptSerializer.Deserialize<T>(jsonString);
            return JavaScriptObject;
        }

        /// <summary>
        /// Turns a DemoSync into the JSON text that the Set_Style_* methods store.
        /// JavaScriptSerializer writes each public property (Style, DeviceNumber, R, G, B, Para1,
        /// Para2) as a member, with the byte colours written as numbers.
        /// </summary>
        protected static string JavaScriptSerialize(DemoSync json)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Serialize(json);
        }

        /// <summary>
        /// 過濾不相關的燈效顯示
        /// </summary>
        /// <returns>符合指定型號則回傳 true</returns>
        private bool CheckModel()
        {
            // 先藉由WMI取得主機板廠商與型號
            string strMB_Manufacturer_New = null;
            // Only the last baseboard row survives the loop. Each value gets a label prefix and a
            // trailing CRLF before the two strings are joined and compared with a fixed string.
            string strMBModel_New = null;
            ManagementObjectSearcher mt = new ManagementObjectSearcher("select * from Win32_baseboard");
            foreach (ManagementObject mo in mt.Get())
            {
                strMB_Manufacturer_New = "Mb Manufacturer: " + mo["Manufacturer"] + "\r\n";
                strMBModel_New = "Mb Model: " + mo["Product"] + "\r\n";
            }
            if (strMB_Manufacturer_New + strMBModel_New == "21312")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns at once; the write happens on new threads. All_Device fans out to one thread per
        /// device, so a slow device does not hold up the others. Writes to the same device still
        /// take turns on that device's lock inside Set_LED_Static. Both enums use 0 for All_Device,
        /// so the Enum_VALLARADevices comparison matches Enum_SupportDevices.All_Device.
        /// </summary>
        public void Set_LED_Static_Thread(int deviceNumber, byte R, byte G, byte B)
        {
            if (deviceNumber == (int)Enum_VALLARADevices.All_Device)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item != (int)Enum_VALLARADevices.All_Device)
                    {
                        // From C# 5 on, each foreach iteration has its own item variable, so every
                        // lambda captures a different device number. The threads are never joined,
                        // and the order in which they finish is not fixed.
                        System.Threading.ThreadStart ThreadStart_Set_LED_Static = new System.Threading.ThreadStart(() => { Set_LED_Static((int)item, R, G, B); });
                        System.Threading.Thread Thread_Set_LED_Static = new System.Threading.Thread(ThreadStart_Set_LED_Static);
                        Thread_Set_LED_Static.Start();
                    }
                }
            }
            else
            {
                System.Threading.ThreadStart ThreadStart_Set_LED_Static = new System.Threading.ThreadStart(() => { Set_LED_Static(deviceNumber, R, G, B); });
                System.Threading.Thread Thread_Set_LED_Static = new System.Threading.Thread(ThreadStart_Set_LED_Static);
                Thread_Set_LED_Static.Start();
            }
        }

        /// <summary>
        /// Synchronous counterpart of Set_LED_Static_Thread. It writes one device on the caller's
        /// thread, or every device one after another for All_Device. Each case takes the device
        /// lock and checks the connection flag inside it. The three keyboard cases also skip the
        /// write while IsHotKeyWorking is true, which leaves those keys to Set_Color_PerKeyRGB.
        /// </summary>
        public void Set_LED_Static(int deviceNumber, byte R, byte G, byte B)
        {
            switch (deviceNumber)
            {
                // Serial fan-out: each device's write waits for the previous device's write,
                // unlike the _Thread version, which starts one thread per device.
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Set_LED_Static((int)item, R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GK80:
                    lock (Lock_GK80)
                    {
                        if (IsConnected_GK80 && (!_IsHotKeyWorking))
                            Device_GK80.Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B10:
                    lock (Lock_MS_7B10)
                    {
                        if (IsConnected_7B10)
                            Device_7B10.Set_AllStatic(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    lock (Lock_MS_7B17)
                    {
                        if (IsConnected_7B17)
                            Device_7B17.Set_AllStatic(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.B926:
                    lock (Lock_B926)
                    {
                        if (IsConnected_B926)
                            Device_B926.Set_Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM70:
                    lock (Lock_GM70)
                    {
                        if (IsConnected_GM70)
                            Device_GM70.Set_Style_StaticRGB(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM50:
                    lock (Lock_GM50)
                    {
                        if (IsConnected_GM50)
                            Device_GM50.Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GH70:
                    // Each channel array repeats the same value four times, so every slot of the
                    // GH70 call gets the one requested colour.
                    byte[] GH70_R = { R, R, R, R };
                    byte[] GH70_G = { G, G, G, G };
                    byte[] GH70_B = { B, B, B, B };
                    lock (Lock_GH70)
                    {
                        if (IsConnected_GH70)
                            Device_GH70.Style_Static(GH70_R, GH70_G, GH70_B, 10);
                    }
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    lock (Lock_FrozrXL)
                    {
                        if (IsConnected_FrozrXL)
                        {
                            Device_FanXL.SetColor((byte)Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync.mode.Static, R, G, B, 10, 4, 0);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    lock (Lock_MS4425)
                    {
                        if (IsConnected_MS4425)
                        {
                            Device_MS4425.Set_SyncStatic(R, G, B, 10);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    lock (Lock_RTX2080_TRIO)
                    {
                        Device_TRIO.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    lock (Lock_HyperX_Pradator)
                    {
                        if(IsConnected_HyperX_Pradator)
                        {
                            Device_Pradator.SetCustomMode((int)Device.DRAM.HyperX_Pradator.HyperX_Pradator.Enum_Styles.Static, R, G, B);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:
                    // Two separate lock blocks. The keyboard write is skipped in hotkey mode,
                    // while Set_Back_SyncColor runs whenever the device is connected. The lock is
                    // released between them, so another writer on Lock_GE73 can run between the
                    // two writes.
                    lock (Lock_GE73)
                    {
                        if (!_IsHotKeyWorking && IsConnected_GE73)
                        {
                            Device_GE73.Set_Keyboard_SyncColor_All(R, G, B);

                        }
                    }
                    lock (Lock_GE73)
                    {
                        if (IsConnected_GE73)
                            Device_GE73.Set_Back_SyncColor(R, G, B, 2);

                    }
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    // The whole case is skipped while IsHpBarWorking is true, so HP-bar frames
                    // written by Set_Color_HpBarRGB are not overwritten. Indices 0 to 6 first get
                    // Set_Color and then Set_SyncColor, which makes fourteen driver calls under
                    // one lock.
                    lock (Lock_MPG)
                    {
                        if (IsConnected_MPG && !_IsHpBarWorking)
                        {
                            for (int i = 0; i < 7; i++)
                            {
                                Device_MPG.Set_Color(R, G, B, (byte)i, false, 255);
                            }
                            for (int i = 0; i < 7; i++)
                            {
                                Device_MPG.Set_SyncColor(R, G, B, (byte)i, 255);
                            }
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    lock (Lock_GK50LP)
                    {
                        if (IsConnected_GK50LP && (!_IsHotKeyWorking))
                            Device_GK50LP.Set_SyncColor_All(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIO:
                    lock (Lock_MBSIO)
                    {
                        if (IsConnected_MBSIO)
                            Device_MBSIO.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIOEC:
                    lock (Lock_MBSIOEC)
                    {
                        if (IsConnected_MBSIOEC)
                            Device_MBSIOEC.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBRenesas:
                    lock (Lock_MBRenesas)
                    {
                        if (IsConnected_MBRenesas)
                            Device_MBRenesas.Style_Static(R, G, B);
                    }
                    break;
                // These DRAM kinds are driven through static classes rather than instances on this
                // object. CheckConnect fills their flags from Device_DRAM_Control.
                case (int)Enum_SupportDevices.CorsairDRAM:
                    lock (Lock_CorsairDRAM)
                    {
                        if (IsConnected_CorsairDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairProDRAM:
                    lock (Lock_CorsairProDRAM)
                    {
                        if (IsConnected_CorsairProDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance_Pro.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GSkillTirdentZ:
                    lock (Lock_GSkillTirdentZ)
                    {
                        if (IsConnected_GSkill_TirdentZ)
                            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.PATRIOT:
                    lock (Lock_PATRIOT)
                    {
                        if (IsConnected_PATRIOT)
                            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.VColor_Skywalker:
                    lock (Lock_VColor_Skywalker)
                    {
                        if (IsConnected_VColor_Skywalker)
                            MysticLight_AllDevice.Device.DRAM.VColor_Skywalker.VColor_Skywalker.Style_Static(R, G, B);
                    }
                    break;
                default:
                    return;
            }
        }

        public void Set_LED_Breath_Thread(int deviceNumber, byte R, byte G, byte B)
        {
            // Same thread-per-device pattern as Set_LED_Static_Thread, with Set_LED_Breath as the
            // call each thread makes.
            if (deviceNumber == (int)Enum_VALLARADevices.All_Device)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item != (int)Enum_VALLARADevices.All_Device)
                    {
                        System.Threading.ThreadStart ThreadStart_Set_LED_Breath = new System.Threading.ThreadStart(() => { Set_LED_Breath((int)item, R, G, B); });
                        System.Threading.Thread Thread_Set_LED_Breath = new System.Threading.Thread(ThreadStart_Set_LED_Breath);
                        Thread_Set_LED_Breath.Start();
                    }
                }
            }
            else
            {
                System.Threading.ThreadStart ThreadStart_Set_LED_Breath = new System.Threading.ThreadStart(() => { Set_LED_Breath(deviceNumber, R, G, B); });
                System.Threading.Thread Thread_Set_LED_Breath = new System.Threading.Thread(ThreadStart_Set_LED_Breath);
                Thread_Set_LED_Breath.Start();
            }
        }

        public void Set_LED_Breath(int deviceNumber, byte R, byte G, byte B)
        {
            // Breathing counterpart of Set_LED_Static, using the same lock-then-flag pattern.
            // Several devices map breathing to a call of their own: MS_7B17 uses Set_AnimusLogin,
            // GE73 uses its keyboard breathe pattern, and MS4425 writes mode 5 to four channels.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Set_LED_Breath((int)item, R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GK80:
                    lock (Lock_GK80)
                    {
                        if (IsConnected_GK80 && (!_IsHotKeyWorking))
                            Device_GK80.Breathing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B10:
                    lock (Lock_MS_7B10)
                    {
                        if (IsConnected_7B10)
                            Device_7B10.Set_AllBreathing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    lock (Lock_MS_7B17)
                    {
                        if (IsConnected_7B17)
                            Device_7B17.Set_AnimusLogin(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.B926:
                    lock (Lock_B926)
                    {
                        if (IsConnected_B926)
                            Device_B926.Set_Style_Breathing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM70:
                    lock (Lock_GM70)
                    {
                        if (IsConnected_GM70)
                            Device_GM70.Set_Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM50:
                    lock (Lock_GM50)
                    {
                        if (IsConnected_GM50)
                            Device_GM50.Breath(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GH70:
                    byte[] GH70_R = { R, R, R, R };
                    byte[] GH70_G = { G, G, G, G };
                    byte[] GH70_B = { B, B, B, B };
                    lock (Lock_GH70)
                    {
                        if (IsConnected_GH70)
                            Device_GH70.Style_Breathing(GH70_R, GH70_G, GH70_B, 10, 1, 0);
                    }
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    lock (Lock_FrozrXL)
                    {
                        if (IsConnected_FrozrXL)
                        {
                            Device_FanXL.SetColor((byte)Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync.mode.Breathing, R, G, B, 10, 4, 0);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    lock (Lock_MS4425)
                    {
                        if (IsConnected_MS4425)
                        {
                            // The same mode, colour and trailing arguments go to JFAN1, JFAN2,
                            // JRGB1 and JRGB2, and Set_Apply runs once, after all four channel
                            // calls.
                            Device_MS4425.Set_JFAN1(5, R, G, B, 10, 1);
                            Device_MS4425.Set_JFAN2(5, R, G, B, 10, 1);
                            Device_MS4425.Set_JRGB1(5, R, G, B, 10, 1);
                            Device_MS4425.Set_JRGB2(5, R, G, B, 10, 1);
                            Device_MS4425.Set_Apply(false);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    lock (Lock_RTX2080_TRIO)
                    {
                        Device_TRIO.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    lock (Lock_HyperX_Pradator)
                    {
                        if (IsConnected_HyperX_Pradator)
                        {
                            Device_Pradator.SetCustomMode((int)Device.DRAM.HyperX_Pradator.HyperX_Pradator.Enum_Styles.Breathing, R, G, B);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:
                    lock (Lock_GE73)
                    {
                        // Unlike the static case, breathing touches only the GE73 keyboard,
                        // through Style_Keyboard_Breathe over GE73_Keys_Array_AllKeys. The back
                        // light keeps whatever it showed before.
                        if (!_IsHotKeyWorking)
                        {
                            if (IsConnected_GE73)
                                Device_GE73.Style_Keyboard_Breathe(Device.NB.GE73.PELRAVEL_NB_GE73.GE73_Keys_Array_AllKeys, R, G, B, 1, 1, true);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    lock (Lock_MPG)
                    {
                        if (IsConnected_MPG && !_IsHpBarWorking)
                        {
                            for (int i = 0; i < 7; i++)
                            {
                                // The boolean argument is true only when i == 6, so exactly one of
                                // the seven calls, the last one, passes true.
                                Device_MPG.Style_Breathe(R, G, B, 1, (byte)i, i == 6, 255);
                            }
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    lock (Lock_GK50LP)
                    {
                        if (IsConnected_GK50LP && (!_IsHotKeyWorking))
                            Device_GK50LP.Set_StyleBreath(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIO:
                    lock (Lock_MBSIO)
                    {
                        if (IsConnected_MBSIO)
                            Device_MBSIO.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIOEC:
                    lock (Lock_MBSIOEC)
                    {
                        if (IsConnected_MBSIOEC)
                            Device_MBSIOEC.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBRenesas:
                    lock (Lock_MBRenesas)
                    {
                        if (IsConnected_MBRenesas)
                            Device_MBRenesas.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairDRAM:
                    lock (Lock_CorsairDRAM)
                    {
                        if (IsConnected_CorsairDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairProDRAM:
                    lock (Lock_CorsairProDRAM)
                    {
                        if (IsConnected_CorsairProDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance_Pro.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GSkillTirdentZ:
                    lock (Lock_GSkillTirdentZ)
                    {
                        if (IsConnected_GSkill_TirdentZ)
                            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.PATRIOT:
                    lock (Lock_PATRIOT)
                    {
                        if (IsConnected_PATRIOT)
                            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Style_Breathe(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.VColor_Skywalker:
                    lock (Lock_VColor_Skywalker)
                    {
                        if (IsConnected_VColor_Skywalker)
                            MysticLight_AllDevice.Device.DRAM.VColor_Skywalker.VColor_Skywalker.Style_Breathe(R, G, B);
                    }
                    break;
                default:
                    return;
            }
        }

        public void Set_LED_Flashing_Thread(int deviceNumber, byte R, byte G, byte B)
        {
            // Same thread-per-device pattern; each started thread runs Set_LED_Flashing for a
            // single device number.
            if (deviceNumber == (int)Enum_SupportDevices.All_Device)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item != (int)Enum_SupportDevices.All_Device)
                    {
                        System.Threading.ThreadStart ThreadStart_Set_LED_Flashing = new System.Threading.ThreadStart(() => { Set_LED_Flashing((int)item, R, G, B); });
                        System.Threading.Thread Thread_Set_LED_Flashing = new System.Threading.Thread(ThreadStart_Set_LED_Flashing);
                        Thread_Set_LED_Flashing.Start();
                    }
                }
            }
            else
            {
                System.Threading.ThreadStart ThreadStart_Set_LED_Flashing = new System.Threading.ThreadStart(() => { Set_LED_Flashing(deviceNumber, R, G, B); });
                System.Threading.Thread Thread_Set_LED_Flashing = new System.Threading.Thread(ThreadStart_Set_LED_Flashing);
                Thread_Set_LED_Flashing.Start();
            }
        }

        public void Set_LED_Flashing(int deviceNumber, byte R, byte G, byte B)
        {
            // Flashing counterpart of Set_LED_Static. GK80 uses Star, GH70 uses
            // Style_Style_OnceTwinkle, GK50LP uses Set_StyleRandom, and MS4425 writes mode 2 to
            // its four channels before one Set_Apply.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Set_LED_Flashing((int)item, R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GK80:
                    lock (Lock_GK80)
                    {
                        if (IsConnected_GK80 && (!_IsHotKeyWorking))
                            Device_GK80.Star(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B10:
                    lock (Lock_MS_7B10)
                    {
                        if (IsConnected_7B10)
                            Device_7B10.Set_AllFlashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    lock (Lock_MS_7B17)
                    {
                        if (IsConnected_7B17)
                            Device_7B17.Set_AllFlashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.B926:
                    lock (Lock_B926)
                    {
                        if (IsConnected_B926)
                            Device_B926.Set_Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM70:
                    lock (Lock_GM70)
                    {
                        if (IsConnected_GM70)
                            Device_GM70.Set_Style_StaticRGB(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM50:
                    lock (Lock_GM50)
                    {
                        if (IsConnected_GM50)
                            Device_GM50.Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GH70:
                    byte[] GH70_R = { R, R, R, R };
                    byte[] GH70_G = { G, G, G, G };
                    byte[] GH70_B = { B, B, B, B };
                    lock (Lock_GH70)
                    {
                        if (IsConnected_GH70)
                            Device_GH70.Style_Style_OnceTwinkle(GH70_R, GH70_G, GH70_B, 10, 3);
                    }
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    lock (Lock_FrozrXL)
                    {
                        if (IsConnected_FrozrXL)
                        {
                            Device_FanXL.SetColor((byte)Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync.mode.Flashing, R, G, B, 10, 9, 0);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    lock (Lock_MS4425)
                    {
                        if (IsConnected_MS4425)
                        {
                            // Each of the four channels gets the same arguments, with
                            // Set_Apply(false) once at the end, matching the breathing case apart
                            // from the mode number.
                            Device_MS4425.Set_JFAN1(2, R, G, B, 10, 1);
                            Device_MS4425.Set_JFAN2(2, R, G, B, 10, 1);
                            Device_MS4425.Set_JRGB1(2, R, G, B, 10, 1);
                            Device_MS4425.Set_JRGB2(2, R, G, B, 10, 1);
                            Device_MS4425.Set_Apply(false);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    lock (Lock_RTX2080_TRIO)
                    {
                        Device_TRIO.Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    lock (Lock_HyperX_Pradator)
                    {
                        if (IsConnected_HyperX_Pradator)
                        {
                            Device_Pradator.SetCustomMode((int)Device.DRAM.HyperX_Pradator.HyperX_Pradator.Enum_Styles.Flashing, R, G, B);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:
                    lock (Lock_GE73)
                    {
                        if (!_IsHotKeyWorking)
                        {
                            if (IsConnected_GE73)
                                Device_GE73.Style_Keyboard_Flashing(Device.NB.GE73.PELRAVEL_NB_GE73.GE73_Keys_Array_AllKeys, R, G, B, 1, 1, true);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    lock (Lock_MPG)
                    {
                        if (IsConnected_MPG && !_IsHpBarWorking)
                        {
                            // Seven indices again, with the last flag true only on the final call.
                            for (int i = 0; i < 7; i++)
                            {
                                Device_MPG.Style_Flashing(R, G, B, 1, (byte)i, i == 6, 255);
                            }

                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    lock (Lock_GK50LP)
                    {
                        if (IsConnected_GK50LP && (!_IsHotKeyWorking))
                            Device_GK50LP.Set_StyleRandom(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIO:
                    lock (Lock_MBSIO)
                    {
                        if (IsConnected_MBSIO)
                            Device_MBSIO.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIOEC:
                    lock (Lock_MBSIOEC)
                    {
                        if (IsConnected_MBSIOEC)
                            Device_MBSIOEC.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBRenesas:
                    lock (Lock_MBRenesas)
                    {
                        if (IsConnected_MBRenesas)
                            Device_MBRenesas.Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairDRAM:
                    lock (Lock_CorsairDRAM)
                    {
                        if (IsConnected_CorsairDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance.Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairProDRAM:
                    lock (Lock_CorsairProDRAM)
                    {
                        if (IsConnected_CorsairProDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance_Pro.Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GSkillTirdentZ:
                    lock (Lock_GSkillTirdentZ)
                    {
                        if (IsConnected_GSkill_TirdentZ)
                            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.PATRIOT:
                    lock (Lock_PATRIOT)
                    {
                        if (IsConnected_PATRIOT)
                            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Style_Flashing(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.VColor_Skywalker:
                    lock (Lock_VColor_Skywalker)
                    {
                        if (IsConnected_VColor_Skywalker)
                            MysticLight_AllDevice.Device.DRAM.VColor_Skywalker.VColor_Skywalker.Style_Flashing(R, G, B);
                    }
                    break;
                default:
                    return;
            }
        }

        public void Set_LED_Rainbow_Thread(int deviceNumber)
        {
            // Takes no colour, because every rainbow driver call either has no colour parameters
            // or is given zeros.
            if (deviceNumber == (int)Enum_SupportDevices.All_Device)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item != (int)Enum_SupportDevices.All_Device)
                    {
                        System.Threading.ThreadStart ThreadStart_Set_LED_Rainbow = new System.Threading.ThreadStart(() => { Set_LED_Rainbow((int)item); });
                        System.Threading.Thread Thread_Set_LED_Rainbow = new System.Threading.Thread(ThreadStart_Set_LED_Rainbow);
                        Thread_Set_LED_Rainbow.Start();
                    }
                }
            }
            else
            {
                System.Threading.ThreadStart ThreadStart_Set_LED_Rainbow = new System.Threading.ThreadStart(() => { Set_LED_Rainbow(deviceNumber); });
                System.Threading.Thread Thread_Set_LED_Rainbow = new System.Threading.Thread(ThreadStart_Set_LED_Rainbow);
                Thread_Set_LED_Rainbow.Start();
            }
        }

        public void Set_LED_Rainbow(int deviceNumber)
        {
            // Rainbow counterpart. FrozrXL, MS4425 and MPG_Front receive zero colours, and MS4425
            // uses mode 10 for both fan channels but 6 for both RGB channels.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Set_LED_Rainbow((int)item);
                    }
                    break;
                case (int)Enum_SupportDevices.GK80:
                    lock (Lock_GK80)
                    {
                        if (IsConnected_GK80 && (!_IsHotKeyWorking))
                            Device_GK80.Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B10:
                    lock (Lock_MS_7B10)
                    {
                        if (IsConnected_7B10)
                            Device_7B10.Set_AllRainbowWave();
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    lock (Lock_MS_7B17)
                    {
                        if (IsConnected_7B17)
                            Device_7B17.Set_RainbowWave();
                    }
                    break;
                case (int)Enum_SupportDevices.B926:
                    lock (Lock_B926)
                    {
                        if (IsConnected_B926)
                            Device_B926.Set_Style_RainbowWave();
                    }
                    break;
                case (int)Enum_SupportDevices.GM70:
                    // These three cases have no braces, but each lock statement still covers the
                    // if statement that follows it, so the flag check and the write sit inside the
                    // lock as in the other cases.
                    lock (Lock_GM70)
                        if (IsConnected_GM70)
                            Device_GM70.Set_Style_Rainbow();
                    break;
                case (int)Enum_SupportDevices.GM50:
                    lock (Lock_GM50)
                        if (IsConnected_GM50)
                            Device_GM50.Rainbow();
                    break;
                case (int)Enum_SupportDevices.GH70:
                    lock (Lock_GH70)
                        if (IsConnected_GH70)
                            Device_GH70.Style_Wave(10, 2);
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    lock (Lock_FrozrXL)
                    {
                        if (IsConnected_FrozrXL)
                        {
                            Device_FanXL.SetColor((byte)Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync.mode.Rainbow, 0, 0, 0, 10, 4, 0);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    lock (Lock_MS4425)
                    {
                        if (IsConnected_MS4425)
                        {
                            Device_MS4425.Set_JFAN1(10, 0, 0, 0, 10, 1);
                            Device_MS4425.Set_JFAN2(10, 0, 0, 0, 10, 1);
                            Device_MS4425.Set_JRGB1(6, 0, 0, 0, 10, 1);
                            Device_MS4425.Set_JRGB2(6, 0, 0, 0, 10, 1);
                            Device_MS4425.Set_Apply(false);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    lock (Lock_RTX2080_TRIO)
                    {
                        Device_TRIO.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    lock (Lock_HyperX_Pradator)
                    {
                        if (IsConnected_HyperX_Pradator)
                        {
                            // Calls SetDefaultMode with the rainbow style instead of
                            // SetCustomMode; this is the only HyperX_Pradator case here that
                            // passes no colour.
                            Device_Pradator.SetDefaultMode((int)Device.DRAM.HyperX_Pradator.HyperX_Pradator.Enum_Styles.Rainbow);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:
                    lock (Lock_GE73)
                    {
                        if (!_IsHotKeyWorking)
                        {
                            if (IsConnected_GE73)
                                Device_GE73.Style_Keyboard_RainbowWave(MysticLight_AllDevice.Device.NB.GE73.PELRAVEL_NB_GE73.GE73_Keys_Array_AllKeys, 1, 1, 0, true);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    lock (Lock_MPG)
                    {
                        if (IsConnected_MPG && !_IsHpBarWorking)
                        {
                            for (int i = 0; i < 7; i++)
                            {
                                Device_MPG.Style_RainbowWave(0, 0, 0, 1, 1, (byte)i, i == 6, 255);
                            }
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    lock (Lock_GK50LP)
                    {
                        if (IsConnected_GK50LP && (!_IsHotKeyWorking))
                            Device_GK50LP.Set_StyleWave();
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIO:
                    lock (Lock_MBSIO)
                    {
                        if (IsConnected_MBSIO)
                            Device_MBSIO.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIOEC:
                    lock (Lock_MBSIOEC)
                    {
                        if (IsConnected_MBSIOEC)
                            Device_MBSIOEC.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.MBRenesas:
                    lock (Lock_MBRenesas)
                    {
                        if (IsConnected_MBRenesas)
                            Device_MBRenesas.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairDRAM:
                    lock (Lock_CorsairDRAM)
                    {
                        if (IsConnected_CorsairDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairProDRAM:
                    lock (Lock_CorsairProDRAM)
                    {
                        if (IsConnected_CorsairProDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance_Pro.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.GSkillTirdentZ:
                    lock (Lock_GSkillTirdentZ)
                    {
                        if (IsConnected_GSkill_TirdentZ)
                            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.PATRIOT:
                    lock (Lock_PATRIOT)
                    {
                        if (IsConnected_PATRIOT)
                            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Style_Rainbow();
                    }
                    break;
                case (int)Enum_SupportDevices.VColor_Skywalker:
                    lock (Lock_VColor_Skywalker)
                    {
                        if (IsConnected_VColor_Skywalker)
                            MysticLight_AllDevice.Device.DRAM.VColor_Skywalker.VColor_Skywalker.Style_Rainbow();
                    }
                    break;
                default:
                    return;
            }
        }

        public void Set_LED_Static_WithOutKeyboard_Thread(int deviceNumber, byte R, byte G, byte B)
        {
            // Same thread-per-device pattern, targeting Set_LED_Static_WithOutKeyboard.
            if (deviceNumber == (int)Enum_SupportDevices.All_Device)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item != (int)Enum_SupportDevices.All_Device)
                    {
                        System.Threading.ThreadStart ThreadStart_Set_LED_Static = new System.Threading.ThreadStart(() => { Set_LED_Static_WithOutKeyboard((int)item, R, G, B); });
                        System.Threading.Thread Thread_Set_LED_Static = new System.Threading.Thread(ThreadStart_Set_LED_Static);
                        Thread_Set_LED_Static.Start();
                    }
                }
            }
            else
            {
                System.Threading.ThreadStart ThreadStart_Set_LED_Static = new System.Threading.ThreadStart(() => { Set_LED_Static_WithOutKeyboard(deviceNumber, R, G, B); });
                System.Threading.Thread Thread_Set_LED_Static = new System.Threading.Thread(ThreadStart_Set_LED_Static);
                Thread_Set_LED_Static.Start();
            }
        }

        public void Set_LED_Static_WithOutKeyboard(int deviceNumber, byte R, byte G, byte B)
        {
            // Built before the switch, so the arrays are allocated on every call, including
            // All_Device and the cases that never use them.
            byte[] GH70_R = { R, R, R, R };
            byte[] GH70_G = { G, G, G, G };
            byte[] GH70_B = { B, B, B, B };
            // Set_LED_Static without the keyboard cases. GK80, GE73 and GK50LP have no case here
            // and fall to default, so their keys keep whatever they showed.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Set_LED_Static_WithOutKeyboard((int)item, R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B10:
                    lock (Lock_MS_7B10)
                    {
                        if (IsConnected_7B10)
                            Device_7B10.Set_AllStatic(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    lock (Lock_MS_7B17)
                    {
                        if (IsConnected_7B17)
                            Device_7B17.Set_AllStatic(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.B926:
                    lock (Lock_B926)
                    {
                        if (IsConnected_B926)
                            Device_B926.Set_Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM70:
                    lock (Lock_GM70)
                    {
                        if (IsConnected_GM70)
                            Device_GM70.Set_Style_StaticRGB(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GM50:
                    lock (Lock_GM50)
                    {
                        if (IsConnected_GM50)
                            Device_GM50.Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GH70:
                    lock (Lock_GH70)
                    {
                        if (IsConnected_GH70)
                            Device_GH70.Style_Static(GH70_R, GH70_G, GH70_B, 10);
                    }
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    lock (Lock_FrozrXL)
                    {
                        if (IsConnected_FrozrXL)
                        {
                            Device_FanXL.SetColor((byte)Device.CPU_FAN.FrozrXL.PelravelFan_0x1FC9_Sync.mode.Static, R, G, B, 10, 4, 0);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    lock (Lock_MS4425)
                    {
                        if (IsConnected_MS4425)
                        {
                            Device_MS4425.Set_SyncStatic(R, G, B, 10);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    lock (Lock_RTX2080_TRIO)
                    {
                        Device_TRIO.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    lock (Lock_HyperX_Pradator)
                    {
                        if (IsConnected_HyperX_Pradator)
                        {
                            Device_Pradator.SetCustomMode((int)Device.DRAM.HyperX_Pradator.HyperX_Pradator.Enum_Styles.Static, R, G, B);
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    lock (Lock_MPG)
                    {
                        if (IsConnected_MPG && !_IsHpBarWorking)
                        {
                            for (int i = 0; i < 7; i++)
                            {
                                Device_MPG.Set_Color(R, G, B, (byte)i, false, 255);
                            }
                            for (int i = 0; i < 7; i++)
                            {
                                Device_MPG.Set_SyncColor(R, G, B, (byte)i, 255);
                            }
                        }
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIO:
                    lock (Lock_MBSIO)
                    {
                        if (IsConnected_MBSIO)
                            Device_MBSIO.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBSIOEC:
                    lock (Lock_MBSIOEC)
                    {
                        if (IsConnected_MBSIOEC)
                            Device_MBSIOEC.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.MBRenesas:
                    lock (Lock_MBRenesas)
                    {
                        if (IsConnected_MBRenesas)
                            Device_MBRenesas.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairDRAM:
                    lock (Lock_CorsairDRAM)
                    {
                        if (IsConnected_CorsairDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.CorsairProDRAM:
                    lock (Lock_CorsairProDRAM)
                    {
                        if (IsConnected_CorsairProDRAM)
                            MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance.CORSAIR_Vengeance_Pro.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GSkillTirdentZ:
                    lock (Lock_GSkillTirdentZ)
                    {
                        if (IsConnected_GSkill_TirdentZ)
                            MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ.GSkill_TirdentZ.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.PATRIOT:
                    lock (Lock_PATRIOT)
                    {
                        if (IsConnected_PATRIOT)
                            MysticLight_AllDevice.Device.DRAM.PATRIOT.PATRIOT.Style_Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.VColor_Skywalker:
                    lock (Lock_VColor_Skywalker)
                    {
                        if (IsConnected_VColor_Skywalker)
                            MysticLight_AllDevice.Device.DRAM.VColor_Skywalker.VColor_Skywalker.Style_Static(R, G, B);
                    }
                    break;
                default:
                    break;
            }
        }
        public void Set_LED_Static_Keyboard_Thread(int deviceNumber, byte R, byte G, byte B)
        {
            // For All_Device this still starts 22 threads, and only the three keyboard numbers do
            // anything in them.
            if (deviceNumber == (int)Enum_SupportDevices.All_Device)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item != (int)Enum_SupportDevices.All_Device)
                    {
                        System.Threading.ThreadStart ThreadStart_Set_LED_Static = new System.Threading.ThreadStart(() => { Set_LED_Static_Keyboard((int)item, R, G, B); });
                        System.Threading.Thread Thread_Set_LED_Static = new System.Threading.Thread(ThreadStart_Set_LED_Static);
                        Thread_Set_LED_Static.Start();
                    }
                }
            }
            else
            {
                System.Threading.ThreadStart ThreadStart_Set_LED_Static = new System.Threading.ThreadStart(() => { Set_LED_Static_Keyboard(deviceNumber, R, G, B); });
                System.Threading.Thread Thread_Set_LED_Static = new System.Threading.Thread(ThreadStart_Set_LED_Static);
                Thread_Set_LED_Static.Start();
            }
        }

        public void Set_LED_Static_Keyboard(int deviceNumber, byte R, byte G, byte B)
        {
            // Keyboard-only static colour, covering only GK80, GE73 and GK50LP. The GE73 back
            // light is written regardless of hotkey mode, so a call made while IsHotKeyWorking is
            // true still changes it.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            Set_LED_Static_Keyboard((int)item, R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GK80:
                    lock (Lock_GK80)
                    {
                        if (IsConnected_GK80 && (!_IsHotKeyWorking))
                            Device_GK80.Static(R, G, B);
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:

                    lock (Lock_GE73)
                    {
                        if ((!_IsHotKeyWorking) && IsConnected_GE73)
                        {
                            Device_GE73.Set_Keyboard_SyncColor_All(R, G, B);
                        }
                    }
                    lock (Lock_GE73)
                    {
                        if (IsConnected_GE73)
                            Device_GE73.Set_Back_SyncColor(R, G, B, 2);
                    }
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    lock (Lock_GK50LP)
                    {
                        if (IsConnected_GK50LP && (!_IsHotKeyWorking))
                            Device_GK50LP.Set_SyncColor_All(R, G, B);
                    }
                    break;
                default:
                    return;
            }
        }

        private void Delay_EachDevice(int deviceNumber)
        {
            // Maps a device number to a pause: 500 ms for most listed devices and 0 ms for
            // RTX2080_TRIO and HyperX_Pradator. Numbers with no case get no pause, and
            // Thread.Sleep(0) only gives up the rest of the time slice.
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.GK80:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.MS_7B17:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.B926:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.GM70:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.GH70:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.FrozrXL:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.MS4425:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.RTX2080_TRIO:
                    Thread.Sleep(0);
                    break;
                case (int)Enum_SupportDevices.HyperX_Pradator:
                    Thread.Sleep(0);
                    break;
                case (int)Enum_SupportDevices.GE73:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    Thread.Sleep(500);
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    Thread.Sleep(500);
                    break;
                default:
                    break;
            }
        }

        #endregion
        #region NPC Version
        public void Set_Style_AssassinCreedOdyssey(int style)
        {
            // Translates a game event code into one Set_Style_* call with that style's default
            // colours. Codes with no case leave the current style running. Each called method
            // aborts the previous style thread first.
            switch (style)
            {
                case (int)Enum_Styles_AssassinCreedOdyssey.login:
                    Set_Style_AnimusLogin();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.loading:
                    Set_Style_AnimusLogin();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.animation:
                    Set_Style_AnimusLogin();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.sta_level_up:
                    Set_Style_LevelUp();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.sta_low_hp:
                    Set_Style_LowHP();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.sta_stealth:
                    Set_Style_Stealth();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.cast_animus_pulse:
                    Set_Style_AnimusPulse();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.cast_meditate_night:
                    // Night passes false, which selects the fade-out routine; day passes true,
                    // which selects the fade-in routine.
                    Set_Style_Meditation(false);
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.cast_meditate_day:
                    Set_Style_Meditation(true);
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.atk_kick:
                    Set_Style_SpartaKick();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.atk_assassinate:
                    Set_Style_Assassination();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.atk_parry:
                    // atk_parry here maps to the SpecialSkill style, not to the atk_parry member
                    // of Enum_Styles.
                    Set_Style_SpecialSkill();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.buff_shoot_bonus:
                    Set_Style_BulletTime();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.debuff_fire:
                    Set_Style_Burn();
                    break;
                case (int)Enum_Styles_AssassinCreedOdyssey.debuff_poison:
                    Set_Style_Poison();
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region "燈效類別"
        public void Set_StopThread()
        {
            // Only two threads are tracked: the current style thread and the GK80 driver's own
            // thread. Thread.Abort raises ThreadAbortException in the target, so a routine stopped
            // partway leaves each device in the last colour it wrote. The references are not
            // cleared afterwards.
            if (Thread_TimerSync != null)
            {
                Thread_TimerSync.Abort();
            }
            if (Device_GK80.Thread_GK80 != null)
            {
                Device_GK80.Thread_GK80.Abort();
            }
        }
        public bool Set_Color_HpBarRGB(int deviceNumber, byte[] keyNumberAndRGB)
        {
            bool isSucccess = true;
            // Returns false at once unless IsHpBarWorking is true. Otherwise it returns true
            // without waiting, because the MPG_Front write runs on a new thread whose result is
            // not reported back. Only MPG_Front has a case, and All_Device reaches it through the
            // recursion.
            if (!_IsHpBarWorking)
                return false;
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            isSucccess &= Set_Color_HpBarRGB((int)item, keyNumberAndRGB);
                    }
                    break;
                case (int)Enum_SupportDevices.MPG_Front:
                    System.Threading.ThreadStart LightingThreadStart = new System.Threading.ThreadStart(() =>
                    {
                        // The thread claims the counter with CompareExchange(1, 0). If another
                        // HP-bar write still holds it, this frame is dropped rather than queued.
                        // The counter is reset only after the DelayEachStyle sleep inside the
                        // lock, so frames arriving within about 100 ms of a write are dropped too.
                        if (Interlocked.CompareExchange(ref Lock_HpBar_MPGIsUsed, 1, 0) == 0)
                        {
                            lock (Lock_MPG)
                            {

                                // Reshapes the flat buffer into rows of four bytes. A 10-byte
                                // buffer gives 10 / 4 = 2 rows from bytes 0 to 7, and the last two
                                // bytes are ignored; a buffer shorter than four bytes gives a
                                // 0-by-4 array.
                                byte[,] bytetArray = new byte[keyNumberAndRGB.Length / 4, 4];
                                for (int i = 0; i < keyNumberAndRGB.Length / 4; i++)
                                {
                                    bytetArray[i, 0] = keyNumberAndRGB[i * 4];
                                    bytetArray[i, 1] = keyNumberAndRGB[i * 4 + 1];
                                    bytetArray[i, 2] = keyNumberAndRGB[i * 4 + 2];
                                    bytetArray[i, 3] = keyNumberAndRGB[i * 4 + 3];
                                }
                                Device_MPG.Set_SyncColor_Free(bytetArray, 255);
                                Thread.Sleep(DelayEachStyle);
                            }
                            Interlocked.Exchange(ref Lock_HpBar_MPGIsUsed, 0);
                        }
                    });
                    Thread Thread_Lighting = new Thread(LightingThreadStart);
                    Thread_Lighting.Start();
                    break;
                default:
                    break;

            }
            return isSucccess;
        }

        private void IlluminationMonitor_sta_high_lv_npc()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            // After the pause, the GE73 keyboard gets its own pattern unless hotkey mode is on,
            // and then one breathing thread starts for each other device. GE73 is skipped in the
            // loop so that its breathe call does not replace the pattern just set.
            byte R = RGB_sta_high_lv_npc.R;
            byte G = RGB_sta_high_lv_npc.G;
            byte B = RGB_sta_high_lv_npc.B;

            if (! _IsHotKeyWorking)
                Device_GE73.Style_Keyboard_sta_high_lv_npc(SSEColorIndex_sta_high_lv_npc);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_sta_high_lv_npc;

        public void Set_Style_sta_high_lv_npc(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            // The usual order for a style: abort the old routine, set CurrentStyle so the JSON
            // carries the new number, store the colour and colour index, then start the thread
            // that reads them. SSEColorIndex goes only to the GE73 keyboard pattern.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.sta_high_lv_npc;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_sta_high_lv_npc");
            RGB_sta_high_lv_npc.R = r;
            RGB_sta_high_lv_npc.G = g;
            RGB_sta_high_lv_npc.B = b;
            SSEColorIndex_sta_high_lv_npc = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_sta_high_lv_npc);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// 密特軍(密秘軍)新陳代謝+自然治癒燈效。
        /// </summary>
        private void IlluminationMonitor_basic_health()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            // Same sequence as sta_high_lv_npc, but the other devices get one static colour
            // instead of breathing. With the default 200, 255, 0, each device receives that colour
            // once and nothing outside the keyboard is animated.
            byte R = RGB_basic_health.R;
            byte G = RGB_basic_health.G;
            byte B = RGB_basic_health.B;

            if (! _IsHotKeyWorking)
                Device_GE73.Style_Keyboard_basic_health(SSEColorIndex_basic_health);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_basic_health;

        public void Set_Style_basic_health(byte r = 200, byte g = 255, byte b = 0, int SSEColorIndex = 1)
        {
            // The defaults equal the initial RGB_basic_health value, so a call with no arguments
            // gives the same colour as before the first call.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.basic_health;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_basic_health");
            RGB_basic_health.R = r;
            RGB_basic_health.G = g;
            RGB_basic_health.B = b;
            SSEColorIndex_basic_health = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_basic_health);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// 密特軍(密秘軍)潛行燈效。
        /// </summary>
        private void IlluminationMonitor_basic_assassin()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            // Uses the same GE73 Assassination pattern as Set_Style_Assassination, with this
            // style's own colour index; here the keyboard call comes before the colours are read.
            if (!_IsHotKeyWorking)
                Device_GE73.Style_Keyboard_Assassination(SSEColorIndex_basic_assassin);

            byte R = RGB_basic_assassin.R;
            byte G = RGB_basic_assassin.G;
            byte B = RGB_basic_assassin.B;

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_basic_assassin;

        public void Set_Style_basic_assassin(byte r = 255, byte g = 255, byte b = 255, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.basic_assassin;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, 0, 0, 0, 0, 0)), RegistryValueKind.String);

            logw.Log_Write("Style_basic_assassin");
            RGB_basic_assassin.R = r;
            RGB_basic_assassin.G = g;
            RGB_basic_assassin.B = b;
            SSEColorIndex_basic_assassin = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_basic_assassin);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// Target device for the StaticWithOutKeyboard routine, stored before its thread starts.
        /// </summary>
        int DeviceNumber_Style_StaticWithOutKeyboard;

        private void IlluminationMonitor_StaticWithOutKeyboard()
        {
            // The only work is one fan-out. With All_Device that starts 22 threads, and the three
            // keyboard numbers fall to the default there and do nothing.
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_StaticWithOutKeyboard.R;
            byte G = RGB_StaticWithOutKeyboard.G;
            byte B = RGB_StaticWithOutKeyboard.B;

            Set_LED_Static_WithOutKeyboard_Thread(DeviceNumber_Style_StaticWithOutKeyboard, R, G, B);
        }


        public void Set_Style_StaticWithOutKeyboard(int deviceNumber, byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.StaticWithOutKeyboard;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, deviceNumber, r, g, b, 0, 0)), RegistryValueKind.String);
            // Stored before the thread starts, so the routine targets this call's device.
            // DeviceNumber also goes into the JSON, as it does for Static, Flashing, Breath,
            // Rainbow and Circle.
            DeviceNumber_Style_StaticWithOutKeyboard = deviceNumber;
            RGB_StaticWithOutKeyboard.R = r;
            RGB_StaticWithOutKeyboard.G = g;
            RGB_StaticWithOutKeyboard.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_StaticWithOutKeyboard);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        private void IlluminationMonitor_sta_alert()
        {
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_sta_alert.R;
            byte G = RGB_sta_alert.G;
            byte B = RGB_sta_alert.B;
            // The GE73 alert pattern takes no colour index, and Set_Style_sta_alert has no
            // SSEColorIndex parameter.
            if (! _IsHotKeyWorking)
                Device_GE73.Style_Keyboard_NPCAlert();

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        public void Set_Style_sta_alert(byte r = 255, byte g = 0, byte b = 0)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.sta_alert;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_sta_alert");
            RGB_sta_alert.R = r;
            RGB_sta_alert.G = g;
            RGB_sta_alert.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_sta_alert);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// 密特軍(密秘軍)精準射擊燈效。
        /// </summary>
        private void IlluminationMonitor_basic_hunter()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            // The keyboard gets the GE73 ranged-attack pattern, and the other devices hold a
            // static colour, 255, 128, 0 by default.
            byte R = RGB_basic_hunter.R;
            byte G = RGB_basic_hunter.G;
            byte B = RGB_basic_hunter.B;
            if (! _IsHotKeyWorking)
                Device_GE73.Style_Keyboard_RangeAtk(SSEColorIndex_basic_hunter);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_basic_hunter;

        public void Set_Style_basic_hunter(byte r = 255, byte g = 128, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.basic_hunter;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);

            logw.Log_Write("Style_basic_hunter");
            RGB_basic_hunter.R = r;
            RGB_basic_hunter.G = g;
            RGB_basic_hunter.B = b;
            SSEColorIndex_basic_hunter = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_basic_hunter);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// 密特軍(密秘軍)刀刃防禦燈效。
        /// </summary>
        private void IlluminationMonitor_atk_parry()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_atk_parry.R;
            byte G = RGB_atk_parry.G;
            byte B = RGB_atk_parry.B;
            // The only NPC routine whose keyboard call also tests IsConnected_GE73; the others
            // test only hotkey mode.
            if ((! _IsHotKeyWorking) && IsConnected_GE73)
                Device_GE73.Style_Keyboard_Parry(SSEColorIndex_atk_parry);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_atk_parry;

        public void Set_Style_atk_parry(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.atk_parry;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);

            logw.Log_Write("Style_atk_parry");
            RGB_atk_parry.R = r;
            RGB_atk_parry.G = g;
            RGB_atk_parry.B = b;
            SSEColorIndex_atk_parry = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_atk_parry);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// Target device for the rainbow routine, stored before its thread starts.
        /// </summary>
        int DeviceNumber_Style_Rainbow;

        private void IlluminationMonitor_Rainbow()
        {
            // The style thread ends as soon as the per-device rainbow threads have been started.
            Thread.Sleep(DelayEachStyle);
            Set_LED_Rainbow_Thread(DeviceNumber_Style_Rainbow);
        }

        public void Set_Style_Rainbow(int deviceNumber)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Rainbow;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, deviceNumber, 0, 0, 0, 0, 0)), RegistryValueKind.String);
            // The GK80 customised-mode colours are cleared before the rainbow, unless hotkey mode
            // owns the keyboard.
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            DeviceNumber_Style_Rainbow = deviceNumber;

            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Rainbow);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        public bool Set_Color_PerKeyRGB(int deviceNumber, List<KeyAndRGB> KeyAndRGB_List)
        {
            bool isSucccess = true;
            // Converts the list into device key codes before the mode check, so the conversion
            // runs even when the method then returns false. All_Device converts again for each
            // device through the recursion, because each keyboard has its own code table.
            byte[,] KeyAndRGB_ByteArray = KeyAndRGBListToByteArray(deviceNumber, KeyAndRGB_List);
            if (!_IsHotKeyWorking)
                return false;
            // An empty list sets each keyboard to black on its own thread after 150 ms. These
            // writes take neither the device lock nor the busy counter, so they can overlap a
            // per-key write already in progress. The method returns without waiting for any worker
            // thread.
            if (KeyAndRGB_List.Count < 1)
            {
                switch (deviceNumber)
                {
                    case (int)Enum_SupportDevices.All_Device:
                        foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                        {
                            if ((int)item != (int)Enum_SupportDevices.All_Device)
                                Set_Color_PerKeyRGB((int)item, KeyAndRGB_List);
                        }
                        break;
                    case (int)Enum_SupportDevices.GK80:
                        System.Threading.ThreadStart LightingThreadStart_GK80 = new System.Threading.ThreadStart(() =>
                        {
                            Thread.Sleep(150);
                            Device_GK80.Static(0, 0, 0);

                        });
                        Thread Thread_Lighting_GK80 = new Thread(LightingThreadStart_GK80);
                        Thread_Lighting_GK80.Start();
                        break;
                    case (int)Enum_SupportDevices.GE73:
                        System.Threading.ThreadStart LightingThreadStart_GE73 = new System.Threading.ThreadStart(() =>
                        {
                            Thread.Sleep(150);
                            Device_GE73.Set_Keyboard_SyncColor_All(0, 0, 0);
                        });
                        Thread Thread_Lighting_GE73 = new Thread(LightingThreadStart_GE73);
                        Thread_Lighting_GE73.Start();
                        break;

                    case (int)Enum_SupportDevices.GK50LP:
                        System.Threading.ThreadStart LightingThreadStart_GK50LP = new System.Threading.ThreadStart(() =>
                        {
                            Thread.Sleep(150);
                            Device_GK50LP.Set_SyncColor_All(0, 0, 0);
                        });
                        Thread Thread_Lighting_GK50LP = new Thread(LightingThreadStart_GK50LP);
                        Thread_Lighting_GK50LP.Start();
                        break;
                    default:
                        break;
                }
                return isSucccess;
            }
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.All_Device:
                    foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                    {
                        if ((int)item != (int)Enum_SupportDevices.All_Device)
                            isSucccess &= Set_Color_PerKeyRGB((int)item, KeyAndRGB_List);
                    }
                    break;
                case (int)Enum_SupportDevices.GK80:
                    {
                        System.Threading.ThreadStart LightingThreadStart = new System.Threading.ThreadStart(() =>
                        {
                            // Drops the frame if a GK80 per-key write is still running. Otherwise
                            // it holds Lock_GK80 so this write cannot overlap a style write, then
                            // frees the counter.
                            if (Interlocked.CompareExchange(ref Lock_PerKey_GK80IsUsed, 1, 0) == 0)
                            {
                                lock (Lock_GK80)
                                {
                                    isSucccess &= Device_GK80.Set_Keyboard_SyncColor_Free(KeyAndRGB_ByteArray, 0, true);
                                }
                                Interlocked.Exchange(ref Lock_PerKey_GK80IsUsed, 0);
                            }
                        });
                        Thread Thread_Lighting = new Thread(LightingThreadStart);
                        Thread_Lighting.Start();
                    }
                    break;
                case (int)Enum_SupportDevices.GE73:
                    {
                        System.Threading.ThreadStart LightingThreadStart = new System.Threading.ThreadStart(() =>
                        {
                            // Same drop-if-busy pattern for GE73, holding Lock_GE73 during the
                            // write.
                            if (Interlocked.CompareExchange(ref Lock_PerKey_GE73IsUsed, 1, 0) == 0)
                            {
                                lock (Lock_GE73)
                                {
                                    isSucccess &= Device_GE73.Set_Keyboard_SyncColor_Free(KeyAndRGB_ByteArray);
                                }
                                Interlocked.Exchange(ref Lock_PerKey_GE73IsUsed, 0);
                            }
                        });
                        Thread Thread_Lighting = new Thread(LightingThreadStart);
                        Thread_Lighting.Start();
                    }
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    {
                        System.Threading.ThreadStart LightingThreadStart = new System.Threading.ThreadStart(() =>
                        {
                            // Same drop-if-busy pattern for GK50LP, holding Lock_GK50LP during the
                            // write.
                            if (Interlocked.CompareExchange(ref Lock_PerKey_GK50LPIsUsed, 1, 0) == 0)
                            {
                                lock (Lock_GK50LP)
                                {
                                    isSucccess &= Device_GK50LP.Set_SyncColor_PerKey(KeyAndRGB_ByteArray);
                                }
                                Interlocked.Exchange(ref Lock_PerKey_GK50LPIsUsed, 0);
                            }
                        });
                        Thread Thread_Lighting = new Thread(LightingThreadStart);
                        Thread_Lighting.Start();
                    }
                    break;
                default:
                    break;
            }

            return isSucccess;
        }

        private byte[,] KeyAndRGBListToByteArray(int deviceNumber, List<KeyAndRGB> KeyAndRGB_List)
        {
            // Returns one row per list entry, {device key code, r, g, b}, filled from the top.
            // Entries with key <= 0 are skipped. A key missing from the table throws
            // KeyNotFoundException inside the try before any byte is written, so it is skipped
            // too. Skipped entries leave all-zero rows at the end. Example: keys {30, 0, 31}, both
            // codes mapped, fill rows 0 and 1 and leave row 2 as {0, 0, 0, 0}.
            byte[,] KeyAndRGB_ByteArray = new byte[KeyAndRGB_List.Count, 4];
            Dictionary<int, byte> WindowsKeyConverter = null;

            int index = 0;
            if (KeyAndRGB_List.Count < 1)
                return KeyAndRGB_ByteArray;
            switch (deviceNumber)
            {
                case (int)Enum_SupportDevices.GK80:
                    // The keyboard's Version string selects the layout table by substring. A
                    // version matching none of the six codes falls back to WindowsKeyToGK80_US.
                    if (Device_GK80.Version.IndexOf("S2543") >= 0)
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK80_US;
                    else if (Device_GK80.Version.IndexOf("S2671") >= 0)
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK80_EU;
                    else if (Device_GK80.Version.IndexOf("S2672") >= 0)
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK80_JP;
                    else if (Device_GK80.Version.IndexOf("S2544") >= 0)
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK70_US;
                    else if (Device_GK80.Version.IndexOf("S2669") >= 0)
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK70_EU;
                    else if (Device_GK80.Version.IndexOf("S2670") >= 0)
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK70_JP;
                    else
                        WindowsKeyConverter = Device.Keyboard.GK80.GK70_Keys.WindowsKeyToGK80_US;
                    break;
                case (int)Enum_SupportDevices.GE73:
                    WindowsKeyConverter = Device.NB.GE73.PELRAVEL_NB_GE73.WindowsKeyToGE73KeyConverter;
                    break;
                case (int)Enum_SupportDevices.GK50LP:
                    WindowsKeyConverter = Device.Keyboard.GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
                    break;
                default:
                    break;
            }
            // A device with no table leaves the converter null, so the result is an all-zero array
            // as long as the list.
            if (WindowsKeyConverter != null)
                foreach (var item in KeyAndRGB_List)
                {
                    try
                    {
                        if (item.key > 0)
                        {
                            KeyAndRGB_ByteArray[index, 0] = WindowsKeyConverter[item.key];
                            KeyAndRGB_ByteArray[index, 1] = item.r;
                            KeyAndRGB_ByteArray[index, 2] = item.g;
                            KeyAndRGB_ByteArray[index, 3] = item.b;
                            index++;
                        }
                    }
                    catch { }
                }
            return KeyAndRGB_ByteArray;
        }        

        #region AnimusLogin
        /// <summary>
        /// InitiatesAnimusLogin版本燈效
        /// </summary>
        private void IlluminationMonitor_AnimusLogin()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            // GK80 gets Star and GE73 gets its loading pattern directly, and both are excluded
            // from the breathing loop so that the loop does not replace those effects.
            byte R = RGB_AnimusLogin.R;
            byte G = RGB_AnimusLogin.G;
            byte B = RGB_AnimusLogin.B;
            if ((! _IsHotKeyWorking))
            {
                Device_GK80.Star(R, G, B);
            }

            if ((! _IsHotKeyWorking))
                Device_GE73.Style_Keyboard_Loading(SSEColorIndex_AnimusLogin);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GK80 || (int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_AnimusLogin;

        /// <summary>
        /// The login, loading and animation game codes all end here with the defaults 255, 128, 0.
        /// </summary>
        public void Set_Style_AnimusLogin(byte r = 255, byte g = 128, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.AnimusLogin;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_AnimusLogin");
            RGB_AnimusLogin.R = r;
            RGB_AnimusLogin.G = g;
            RGB_AnimusLogin.B = b;
            SSEColorIndex_AnimusLogin = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_AnimusLogin);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region StyleBulletTime
        private void IlluminationMonitor_StyleBulletTime()
        {
            Thread.Sleep(DelayEachStyle);
            // Fades every device, GE73 and GK80 included, from the stored colour to black in six
            // steps 200 ms apart. With R = 255 the ratio is 51 and i runs 5 to 0, giving 255, 204,
            // 153, 102, 51, 0. G = 128 gives a ratio of 25.6 and, after truncation, 128, 102, 76,
            // 51, 25, 0. Each step starts 21 threads; if a device is slower than 200 ms, steps
            // queue on its lock, and Monitor does not guarantee first-come order.
            byte StartRGB_R = RGB_BulletTime.R;
            byte StartRGB_G = RGB_BulletTime.G;
            byte StartRGB_B = RGB_BulletTime.B;
            float LinearBreathing_Step = 5.0f;
            float Ratio_R = StartRGB_R / LinearBreathing_Step;
            float Ratio_G = StartRGB_G / LinearBreathing_Step;
            float Ratio_B = StartRGB_B / LinearBreathing_Step;

            for (float i = LinearBreathing_Step; i >= 0; i--)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item == (int)Enum_SupportDevices.All_Device)
                    {
                        continue;
                    }
                    Set_LED_Static_Thread((int)item, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                }
                Thread.Sleep(200);

            }
        }

        public void Set_Style_BulletTime(byte r = 255, byte g = 128, byte b = 0)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.BulletTime;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_BulletTime");
            // The GK80 customised colours are cleared first unless hotkey mode is on.
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_BulletTime.R = r;
            RGB_BulletTime.G = g;
            RGB_BulletTime.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_StyleBulletTime);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region HeadShot

        private void IlluminationMonitor_HeadShot()
        {
            // Reads the colour before the pause, unlike the other routines. Breathing starts on
            // every device except GE73, the GE73 headshot pattern follows, and after one second
            // every device except GE73 is set to black, which replaces the breathing.
            byte R = RGB_HeadShot.R;
            byte G = RGB_HeadShot.G;
            byte B = RGB_HeadShot.B;
            Thread.Sleep(DelayEachStyle);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
            // 改變鍵盤LED顏色
            if (!_IsHotKeyWorking)
                Device_GE73.Style_Keyboard_AssassinHeadshot(SSEColorIndex_HeadShot);
            Thread.Sleep(1000);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, 0, 0, 0);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_HeadShot;

        public void Set_Style_HeadShot(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.HeadShot;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, 0, 0, 0, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_HeadShot");
            RGB_HeadShot.R = r;
            RGB_HeadShot.G = g;
            RGB_HeadShot.B = b;
            SSEColorIndex_HeadShot = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_HeadShot);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Meditation
        private void IlluminationMonitor_Meditation1()
        {
            Thread.Sleep(DelayEachStyle);
            // Day variant: raises all devices from black toward the stored colour in five steps, i
            // = 0 to 4, then writes a fixed 255, 255, 255. With R = 255 the steps are 0, 51, 102,
            // 153, 204 before the white; the loop never reaches i = 5, so the stored colour itself
            // is never written.
            byte StartRGB_R = RGB_Meditation.R;
            byte StartRGB_G = RGB_Meditation.G;
            byte StartRGB_B = RGB_Meditation.B;
            float LinearBreathing_Step = 5.0f; //Ratio = StartRGB_R/255 = LinearBreathing_Step/(##LinearBreathing_Step)
            float Ratio_R = StartRGB_R / LinearBreathing_Step;
            float Ratio_G = StartRGB_G / LinearBreathing_Step;
            float Ratio_B = StartRGB_B / LinearBreathing_Step;
            for (int i = 0; i < LinearBreathing_Step; i += 1)
            {
                Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                Thread.Sleep(200);
            }
            Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, 255, 255, 255);
        }

        private void IlluminationMonitor_Meditation2()
        {
            Thread.Sleep(DelayEachStyle);
            // Night variant: i runs from 5 down to 0, so a stored 255 gives 255, 204, 153, 102,
            // 51, 0, and a final black write follows the step that already reached 0.
            byte StartRGB_R = RGB_Meditation.R;
            byte StartRGB_G = RGB_Meditation.G;
            byte StartRGB_B = RGB_Meditation.B;
            float LinearBreathing_Step = 5.0f; //Ratio = StartRGB_R/255 = LinearBreathing_Step/(##LinearBreathing_Step)
            float Ratio_R = StartRGB_R / LinearBreathing_Step;
            float Ratio_G = StartRGB_G / LinearBreathing_Step;
            float Ratio_B = StartRGB_B / LinearBreathing_Step;
            for (float i = LinearBreathing_Step; i >= 0; i--)
            {
                Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                Thread.Sleep(200);
            }
            Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, 0, 0, 0);
        }

        //  MB控制時要增加延遲避免有不統一燈效(ED Bug)
        public void Set_Style_Meditation(bool DayOrNight, byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Meditation;
            // Para1 in the JSON records the variant: 1 for day and 0 for night.
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, (DayOrNight ? 1 : 0), 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Meditation");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_Meditation.R = r;
            RGB_Meditation.G = g;
            RGB_Meditation.B = b;
            if (DayOrNight)
                ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Meditation1);
            else
                ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Meditation2);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Off
        public void Set_Style_Off()
        {
            // Runs on the caller's thread and starts no style thread, so the caller waits
            // DelayEachStyle before the black fan-out. The GK80 clear here also requires
            // IsConnected_GK80.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Off;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, 0, 0, 0, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Off");
            if ((!_IsHotKeyWorking) && IsConnected_GK80) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            Thread.Sleep(DelayEachStyle);
            Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, 0, 0, 0);
        }
        #endregion

        #region Sailing
        public void Set_Style_Sailing(byte r = 255, byte g = 255, byte b = 255)
        {
            // Also synchronous. The GE73 keyboard is blacked out, then nine keys get the colour
            // through Set_Keyboard_Color_Free, one {key, r, g, b} row each; Aim1 and Aim2 use the
            // same nine-key set. The other devices breathe in the same colour.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Sailing;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Sailing");
            if ((!_IsHotKeyWorking))
            {
                Device_GE73.Set_Keyboard_Color_All(0, 0, 0);
                Device_GE73.Set_Keyboard_Color_Free(new byte[,]{
                    {66, r, g, b},{37, r, g, b},{38, r, g, b},{24, r, g, b},{18, r, g, b},
                    {11, r, g, b},{15, r, g, b},{5, r, g, b},{55, r, g, b}
            });
            }

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, r, g, b);
            }
        }
        #endregion

        #region Color Shifting
        private void IlluminationMonitor_StyleColorShift()
        {
            // Runs until aborted. After one red ramp it loops through six ramps (G up, R down, B
            // up, G down, R up, B down), each 16 steps 300 ms apart, then pauses 6 s, so one cycle
            // lasts about 28.8 s plus the pause. 250 / ColorShift is integer division, 250 / 15 =
            // 16, so a channel goes 0, 16, ..., 240. The initial R = 255 is overwritten at i = 0,
            // so the first ramp starts from black. Only Set_StopThread ends the loop.
            Thread.Sleep(DelayEachStyle);
            byte R, G, B;
            R = 255;
            G = 0;
            B = 0;
            int DelayShift = 300;
            int ColorShift = 15;
            for (int i = 0; i <= ColorShift; i++)
            {
                R = (byte)(250 / ColorShift * i);
                Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                Thread.Sleep(DelayShift);
            }
            while (true)
            {
                for (int i = 0; i <= ColorShift; i++)
                {
                    G = (byte)(250 / ColorShift * i);
                    Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                    Thread.Sleep(DelayShift);
                }
                for (int i = ColorShift; i >= 0; i--)
                {
                    R = (byte)(250 / ColorShift * i);
                    Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                    Thread.Sleep(DelayShift);
                }
                for (int i = 0; i <= ColorShift; i++)
                {
                    B = (byte)(250 / ColorShift * i);
                    Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                    Thread.Sleep(DelayShift);
                }
                for (int i = ColorShift; i >= 0; i--)
                {
                    G = (byte)(250 / ColorShift * i);
                    Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                    Thread.Sleep(DelayShift);
                }
                for (int i = 0; i <= ColorShift; i++)
                {
                    R = (byte)(250 / ColorShift * i);
                    Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                    Thread.Sleep(DelayShift);
                }
                for (int i = ColorShift; i >= 0; i--)
                {
                    B = (byte)(250 / ColorShift * i);
                    Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
                    Thread.Sleep(DelayShift);
                }
                Thread.Sleep(DelayShift * 20);
            }
        }

        public void Set_Style_ColorShift()
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.ColorShift;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, 0, 0, 0, 0, 0)), RegistryValueKind.String);
            // The GK80 customised colours are cleared before the loop starts, unless hotkey mode
            // is on.
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            logw.Log_Write("Style_ColorShift");
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_StyleColorShift);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region style Burn
        public void Set_Style_Burn(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            // Synchronous like Off: it pauses on the caller's thread, starts the GK80 and GE73
            // effects only when their flags are set, and makes the rest breathe. No colour field
            // is stored, because no routine runs later.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Burn;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Burn");
            Thread.Sleep(DelayEachStyle);
            if ((!_IsHotKeyWorking) && IsConnected_GK80) Device_GK80.Star(r, g, b);
            if ((!_IsHotKeyWorking) && IsConnected_GE73) Device_GE73.Style_Keyboard_Fire(SSEColorIndex);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GK80 || (int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, r, g, b);
            }
        }
        #endregion

        #region style Poison
        public void Set_Style_Poison(byte r = 0, byte g = 255, byte b = 0, int SSEColorIndex = 1)
        {
            // Same shape as Burn, but without the pause and without the flag tests on the two
            // keyboard calls.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Poison;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Poison");
            if ((!_IsHotKeyWorking)) Device_GK80.Star(r, g, b);
            if ((!_IsHotKeyWorking)) Device_GE73.Style_Keyboard_HPPoisoned(SSEColorIndex);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GK80 || (int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, r, g, b);
            }
        }
        #endregion

        #region style Special
        private void IlluminationMonitor_SpecialSkill()
        {
            Thread.Sleep(DelayEachStyle);
            // GE73 and GK80 get their own animations from the stored colour and are left out of
            // the static fan-out. atk_parry game events arrive here.
            byte R = RGB_SpecialSkill.R;
            byte G = RGB_SpecialSkill.G;
            byte B = RGB_SpecialSkill.B;
            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_AssassinSpecialSkill(R, G, B);
            if ((!_IsHotKeyWorking) && IsConnected_GK80)
                Device_GK80.Animation_SpecialSkill(R, G, B);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.GK80 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_SpecialSkill(byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.SpecialSkill;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_SpecialSkill");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_SpecialSkill.R = r;
            RGB_SpecialSkill.G = g;
            RGB_SpecialSkill.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_SpecialSkill);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Aim1

        private void IlluminationMonitor_Aim1()
        {
            Thread.Sleep(DelayEachStyle);
            // Ramps from black to the stored colour in 21 steps, i = 0 to 20, 200 ms apart, on
            // every device except GE73, while the nine GE73 keys ramp with them. With R = 255 the
            // ratio is 12.75, giving 0, 12, 25, 38, ... up to 255. A final static write of the
            // full colour then goes to every device except GE73 and GK80.
            byte R = RGB_Aim1.R;
            byte G = RGB_Aim1.G;
            byte B = RGB_Aim1.B;
            float LinearBreathing_Step = 20.0f; //Ratio = StartRGB_R/255 = LinearBreathing_Step/(##LinearBreathing_Step)
            float Ratio_R = R / LinearBreathing_Step;
            float Ratio_G = G / LinearBreathing_Step;
            float Ratio_B = B / LinearBreathing_Step;
            if ((!_IsHotKeyWorking))
                Device_GE73.Set_Keyboard_Color_All(0, 0, 0);
            for (int i = 0; i <= LinearBreathing_Step; i++)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                    {
                        continue;
                    }
                    Set_LED_Static_Thread((int)item, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                }
                if ((!_IsHotKeyWorking)) Device_GE73.Set_Keyboard_Color_Free(new byte[,]{
                    {66, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{37, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{38, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{24, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{18, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},
                    {11, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{15, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{5, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)},{55, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B)}
                });
                Thread.Sleep(200);
            }
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GK80 || (int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_Aim1(byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Aim1;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Aim1");
            RGB_Aim1.R = r;
            RGB_Aim1.G = g;
            RGB_Aim1.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Aim1);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Aim2
        private void IlluminationMonitor_Aim2()
        {
            Thread.Sleep(DelayEachStyle);
            // Unanimated form of Aim1: the nine GE73 keys and every other device get the stored
            // colour at once.
            byte R = RGB_Aim2.R;
            byte G = RGB_Aim2.G;
            byte B = RGB_Aim2.B;
            if ((!_IsHotKeyWorking))
            {
                Device_GE73.Set_Keyboard_Color_All(0, 0, 0);
                Device_GE73.Set_Keyboard_Color_Free(new byte[,]{
                    {66, R, G, B},{37, R, G, B},{38, R, G, B},{24, R, G, B},{18, R, G, B},
                    {11, R, G, B},{15, R, G, B},{5, R, G, B},{55, R, G, B}
            });
            }

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_Aim2(byte r = 255, byte g = 0, byte b = 0)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Aim2;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Aim2");
            RGB_Aim2.R = r;
            RGB_Aim2.G = g;
            RGB_Aim2.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Aim2);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Stealth
        private void IlluminationMonitor_Stealth()
        {
            Thread.Sleep(DelayEachStyle);
            // GE73 gets the stealth pattern over all keys, and every other device gets the stored
            // colour as a static write.
            byte R = RGB_Stealth.R;
            byte G = RGB_Stealth.G;
            byte B = RGB_Stealth.B;
            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_AssassinStealth(Device.NB.GE73.PELRAVEL_NB_GE73.GE73_Keys_Array_AllKeys, 0, true);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }

                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_Stealth(byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Stealth;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_Stealth.R = r;
            RGB_Stealth.G = g;
            RGB_Stealth.B = b;
            logw.Log_Write("Style_Stealth");

            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Stealth);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Assassination
        private void IlluminationMonitor_Assassination()
        {
            // Same writes as the basic_assassin routine, but reading the Assassination colour and
            // index fields.
            Thread.Sleep(DelayEachStyle);
            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_Assassination(SSEColorIndex_Assassination);
            byte R = RGB_Assassination.R;
            byte G = RGB_Assassination.G;
            byte B = RGB_Assassination.B;
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        int SSEColorIndex_Assassination;

        public void Set_Style_Assassination(byte r = 255, byte g = 255, byte b = 255, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Assassination;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, 0, 0, 0, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Assassination");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_Assassination.R = r;
            RGB_Assassination.G = g;
            RGB_Assassination.B = b;
            SSEColorIndex_Assassination = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Assassination);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region LowHP
        private void IlluminationMonitor_StyleLowHP()
        {
            // GE73 gets its low-HP pattern, and every other device breathes in the stored colour,
            // red by default.
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_LowHP.R;
            byte G = RGB_LowHP.G;
            byte B = RGB_LowHP.B;

            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_LowHP(SSEColorIndex_LowHP);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        int SSEColorIndex_LowHP;

        public void Set_Style_LowHP(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.LowHP;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, 0, 0, 0, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_LowHP");
            RGB_LowHP.R = r;
            RGB_LowHP.G = g;
            RGB_LowHP.B = b;
            SSEColorIndex_LowHP = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_StyleLowHP);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region AnimusPulse
        private void IlluminationMonitor_AnimusPulse()
        {
            // GE73 gets its pulse pattern, and every other device breathes in the stored colour.
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_AnimusPulse.R;
            byte G = RGB_AnimusPulse.G;
            byte B = RGB_AnimusPulse.B;
            if ((!_IsHotKeyWorking)) Device_GE73.Style_Keyboard_AnimusPulse(SSEColorIndex_AnimusPulse);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        int SSEColorIndex_AnimusPulse;

        public void Set_Style_AnimusPulse(byte r = 255, byte g = 255, byte b = 255, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.AnimusPulse;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_AnimusPulse");
            RGB_AnimusPulse.R = r;
            RGB_AnimusPulse.G = g;
            RGB_AnimusPulse.B = b;
            SSEColorIndex_AnimusPulse = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_AnimusPulse);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region style LevelUp

        private void IlluminationMonitor_LevelUp()
        {
            Thread.Sleep(DelayEachStyle);
            // Rises and falls once: i = 0 to 5, then 5 to 0, 200 ms per step, so the peak colour
            // is written twice in a row, then black follows after a further 200 ms. For the
            // default G = 128 the ratio is 25.6 and the rise is 0, 25, 51, 76, 102, 128.
            byte R = RGB_LevelUp.R;
            byte G = RGB_LevelUp.G;
            byte B = RGB_LevelUp.B;
            float LinearBreathing_Step = 5.0f; //Ratio = StartRGB_R/255 = LinearBreathing_Step/(##LinearBreathing_Step)
            float Ratio_R = R / LinearBreathing_Step;
            float Ratio_G = G / LinearBreathing_Step;
            float Ratio_B = B / LinearBreathing_Step;

            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_LevelUp(SSEColorIndex_LevelUp);

            for (int i = 0; i <= LinearBreathing_Step; i++)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                    {
                        continue;
                    }
                    Set_LED_Static_Thread((int)item, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                }
                Thread.Sleep(200);
            }
            for (int i = (int)LinearBreathing_Step; i >= 0; i--)
            {
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                    {
                        continue;
                    }
                    Set_LED_Static_Thread((int)item, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                }
                Thread.Sleep(200);
            }
            // R, G and B are reused for the closing black write to every device except GE73.
            R = 0;
            G = 0;
            B = 0;
            Thread.Sleep(200);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        int SSEColorIndex_LevelUp;

        public void Set_Style_LevelUp(byte r = 255, byte g = 128, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.LevelUp;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_LevelUp");
            RGB_LevelUp.R = r;
            RGB_LevelUp.G = g;
            RGB_LevelUp.B = b;
            SSEColorIndex_LevelUp = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_LevelUp);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Synchorization
        private void IlluminationMonitor_Synchorization()
        {
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_Synchorization.R;
            byte G = RGB_Synchorization.G;
            byte B = RGB_Synchorization.B;
            // Two GE73 calls on two key areas; the last argument is true only on the second call.
            // The other devices get a static colour.
            if ((!_IsHotKeyWorking))
            {
                Device_GE73.Style_Keyboard_AssassinSynchronization(Device.NB.GE73.PELRAVEL_NB_GE73.AssassinSynchronization_Keys_Area1, 1, 0, false);
                Device_GE73.Style_Keyboard_AssassinSynchronization(Device.NB.GE73.PELRAVEL_NB_GE73.AssassinSynchronization_Keys_Area2, 0, 1, true);
            }
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }

                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_Synchorization(byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Synchorization;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            RGB_Synchorization.R = r;
            RGB_Synchorization.G = g;
            RGB_Synchorization.B = b;
            logw.Log_Write("Style_Synchorization");
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Synchorization);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }


        #endregion

        #region SpartaKick
        private void IlluminationMonitor_SpartaKick()
        {
            Thread.Sleep(DelayEachStyle);
            // The blue channel is replaced by the loop counter, so the B passed to
            // Set_Style_SpartaKick is not used here. i = 0, 50, 100, 150, 200, 250 gives six steps
            // 500 ms apart, about 3 s, with R and G taken from the stored colour. Black follows on
            // every device except GE73.
            byte R = RGB_SpartaKick.R;
            byte G = RGB_SpartaKick.G;
            byte B = RGB_SpartaKick.B;
            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_AssassinSpartaKick();
            for (int i = 0; i < 255; i += 50)
            {
                B = (byte)i;
                foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
                {
                    if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                    {
                        continue;
                    }
                    Set_LED_Static_Thread((int)item, R, G, B);
                }
                Thread.Sleep(500);
            }
            R = 0;
            G = 0;
            B = 0;
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }

                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_SpartaKick(byte r = 0, byte g = 0, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.SpartaKick;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_SpartaKick");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_SpartaKick.R = r;
            RGB_SpartaKick.G = g;
            RGB_SpartaKick.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_SpartaKick);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region GhostArrows
        private void IlluminationMonitor_GhostArrows()
        {
            Thread.Sleep(DelayEachStyle);
            // Rises in five steps, i = 0 to 4, like the day meditation, and ends with a fixed 255,
            // 0, 0 rather than the stored colour.
            byte R = RGB_GhostArrows.R;
            byte G = RGB_GhostArrows.G;
            byte B = RGB_GhostArrows.B;
            float LinearBreathing_Step = 5.0f; //Ratio = StartRGB_R/255 = LinearBreathing_Step/(##LinearBreathing_Step)
            float Ratio_R = R / LinearBreathing_Step;
            float Ratio_G = G / LinearBreathing_Step;
            float Ratio_B = B / LinearBreathing_Step;
            for (int i = 0; i < LinearBreathing_Step; i += 1)
            {
                Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, (byte)(i * Ratio_R), (byte)(i * Ratio_G), (byte)(i * Ratio_B));
                Thread.Sleep(200);
            }
            Set_LED_Static_Thread((int)Enum_SupportDevices.All_Device, 255, 0, 0);
        }

        public void Set_Style_GhostArrows(byte r = 255, byte g = 0, byte b = 0)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.GhostArrows;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Static");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_GhostArrows.R = r;
            RGB_GhostArrows.G = g;
            RGB_GhostArrows.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_GhostArrows);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        #endregion

        #region Shadow Of Nyx

        private void IlluminationMonitor_ShadowOfNyx()
        {
            Thread.Sleep(DelayEachStyle);
            // Same writes as the Stealth routine, reading its own colour field.
            byte R = RGB_ShadowOfNyx.R;
            byte G = RGB_ShadowOfNyx.G;
            byte B = RGB_ShadowOfNyx.B;
            if ((!_IsHotKeyWorking))
                Device_GE73.Style_Keyboard_AssassinStealth(Device.NB.GE73.PELRAVEL_NB_GE73.GE73_Keys_Array_AllKeys, 0, true);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        public void Set_Style_ShadowOfNyx(byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.ShadowOfNyx;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_ShadowOfNyx");
            RGB_ShadowOfNyx.R = r;
            RGB_ShadowOfNyx.G = g;
            RGB_ShadowOfNyx.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_ShadowOfNyx);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region OverpowerMove
        private void IlluminationMonitor_OverpowerMove()
        {
            Thread.Sleep(DelayEachStyle);
            // One flashing fan-out to all devices; the style thread ends after starting the
            // per-device threads.
            byte R = RGB_OverpowerMove.R;
            byte G = RGB_OverpowerMove.G;
            byte B = RGB_OverpowerMove.B;
            Set_LED_Flashing_Thread((int)Enum_SupportDevices.All_Device, R, G, B);
        }

        public void Set_Style_OverpowerMove(byte r = 255, byte g = 128, byte b = 0)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.OverpowerMove;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_OverpowerMove");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            RGB_OverpowerMove.R = r;
            RGB_OverpowerMove.G = g;
            RGB_OverpowerMove.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_OverpowerMove);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Circle
        /// <summary>
        /// Decides only whether the GE73 keyboard circle is drawn, which happens for GE73 or
        /// All_Device. The other devices get the scaled colour whatever this field holds.
        /// </summary>
        int DeviceNumber_Style_Circle;
        private void IlluminationMonitor_Circle()
        {
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_Circle.R;
            byte G = RGB_Circle.G;
            byte B = RGB_Circle.B;
            // Scales each channel by CircleSize percent: size 50 with R = 255 gives 127.5,
            // truncated to 127, and size 100 leaves the colour unchanged.
            float RatioToSetting_R = R / 100.0f * CircleSize;
            float RatioToSetting_G = G / 100.0f * CircleSize;
            float RatioToSetting_B = B / 100.0f * CircleSize;
            // CircleSize / 12.5 is a double division. 9 - ceil(size / 12.5) maps size 0 to 9, 50
            // to 9 - 4 = 5 and 100 to 9 - 8 = 1.
            byte GE73_CircleSize = (byte)(9.0 - Math.Ceiling(CircleSize / 12.5));
            switch (DeviceNumber_Style_Circle)
            {
                case ((int)Enum_SupportDevices.GE73):
                    if ((!_IsHotKeyWorking))
                        Device_GE73.Style_Keyboard_Circle(GE73_CircleSize, R, G, B);
                    break;
                case ((int)Enum_SupportDevices.All_Device):
                    if ((!_IsHotKeyWorking))
                        Device_GE73.Style_Keyboard_Circle(GE73_CircleSize, R, G, B);
                    break;
            }

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, (byte)(RatioToSetting_R), (byte)(RatioToSetting_G), (byte)(RatioToSetting_B));
            }
        }

        byte CircleSize;
        public void Set_Style_Circle(int deviceNumber, byte size, byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Circle;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, deviceNumber, r, g, b, (int)size, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Circle");
            DeviceNumber_Style_Circle = deviceNumber;
            RGB_Circle.R = r;
            RGB_Circle.G = g;
            RGB_Circle.B = b;
            CircleSize = size;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Circle);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Static
        int DeviceNumber_Style_Static;
        private void IlluminationMonitor_Static()
        {
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_Static.R;
            byte G = RGB_Static.G;
            byte B = RGB_Static.B;
            // The Static style is a single fan-out to the chosen device after the pause.
            Set_LED_Static_Thread(DeviceNumber_Style_Static, R, G, B);
        }

        public void Set_Style_Static(int deviceNumber, byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Static;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, deviceNumber, r, g, b, 0, 0)), RegistryValueKind.String);
            DeviceNumber_Style_Static = deviceNumber;
            RGB_Static.R = r;
            RGB_Static.G = g;
            RGB_Static.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Static);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Flashing
        int DeviceNumber_Style_Flashing;
        private void IlluminationMonitor_Flashing()
        {
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_Flashing.R;
            byte G = RGB_Flashing.G;
            byte B = RGB_Flashing.B;
            // A single flashing fan-out to the chosen device after the pause.
            Set_LED_Flashing_Thread(DeviceNumber_Style_Flashing, R, G, B);
        }

        public void Set_Style_Flashing(int deviceNumber, byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Flashing;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, deviceNumber, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Flashing");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            DeviceNumber_Style_Flashing = deviceNumber;
            RGB_Flashing.R = r;
            RGB_Flashing.G = g;
            RGB_Flashing.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Flashing);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #region Breath
        int DeviceNumber_Style_Breath;

        private void IlluminationMonitor_Breath()
        {
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_Breath.R;
            byte G = RGB_Breath.G;
            byte B = RGB_Breath.B;
            // A single breathing fan-out to the chosen device after the pause.
            Set_LED_Breath_Thread(DeviceNumber_Style_Breath, R, G, B);
        }

        public void Set_Style_Breath(int deviceNumber, byte r = 255, byte g = 255, byte b = 255)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.Breath;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, deviceNumber, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_Breath");
            if ((!_IsHotKeyWorking)) Device_GK80.Set_DeleteCustomizedModeLEDColor(0);
            DeviceNumber_Style_Breath = deviceNumber;
            RGB_Breath.R = r;
            RGB_Breath.G = g;
            RGB_Breath.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_Breath);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }
        #endregion

        #endregion

        #region 類別區

        #region DemoSync_class
        /// <summary>
        /// DemoSync的類別
        /// </summary>
        public class DemoSync
        {
            /// <summary>
            /// The record that every Set_Style_* stores as JSON. Style holds an Enum_Styles number,
            /// DeviceNumber the target for the device-specific styles, R, G and B the colour, and
            /// Para1 the Meditation day flag or the Circle size. Para2 is 0 in every shown call.
            /// </summary>
            public int Style { get; set; }
            public int DeviceNumber { get; set; }
            public byte R { get; set; }
            public byte G { get; set; }
            public byte B { get; set; }
            public int Para1 { get; set; }
            public int Para2 { get; set; }
            /// <summary>
            /// JavaScriptSerializer needs a public parameterless constructor to rebuild a DemoSync
            /// when deserialising; the constructor with optional parameters does not count as one.
            /// </summary>
            public DemoSync() { }
            public DemoSync(int _Style = 0, int _DeviceNumber = 0, byte _R = 0, byte _G = 0, byte _B = 0, int _Para1 = 0, int _Para2 = 0)
            {
                Style = _Style;
                DeviceNumber = _DeviceNumber;
                R = _R;
                G = _G;
                B = _B;
                Para1 = _Para1;
                Para2 = _Para2;
            }
        }
        #endregion

        #region keyAndRGB_class
        /// <summary>
        /// <para>按鍵及色碼資料類別</para>
        /// <para>key     按鍵代碼</para>
        /// <para>r          紅色Scale value</para>
        /// <para>g          綠色Scale value</para>
        /// <para>b          藍色Scale value</para>
        /// </summary>
        public class KeyAndRGB
        {
            /// <summary>
            /// A Windows key code that KeyAndRGBListToByteArray looks up in the target keyboard's
            /// table; values &lt;= 0 are skipped there.
            /// </summary>
            public int key;
            public byte r;
            public byte g;
            public byte b;
            public KeyAndRGB() { }
            public KeyAndRGB(int _key, byte _r, byte _g, byte _b)
            {
                key = _key;
                r = _r;
                g = _g;
                b = _b;
            }
        }
        #endregion

        #endregion

        #region 燈效區
        /// <summary>
        /// Set by every Set_Style_* before the registry write; its value goes into that call's
        /// DemoSync record.
        /// </summary>
        int CurrentStyle = 0;
        /// <summary>
        /// While true, style writes skip MPG_Front and Set_Color_HpBarRGB is allowed to write.
        /// </summary>
        bool _IsHpBarWorking = false;
        /// <summary>
        /// While true, style writes skip the GK80 keys, the GE73 keyboard and the GK50LP keys, and
        /// only then does Set_Color_PerKeyRGB write.
        /// </summary>
        bool _IsHotKeyWorking = false;

        /// <summary>
        /// Sync線程啟動Function
        /// </summary>
        System.Threading.ThreadStart ThreadStart_TimerSync;


        /// <summary>
        /// LightSetting線程
        /// </summary>
        System.Threading.Thread Thread_TimerSync;

        /// <summary>
        /// A plain flag: turning it off leaves the HP-bar colours in place until a style next
        /// writes MPG_Front.
        /// </summary>
        public bool IsHpBarWorking
        {
            get { return _IsHpBarWorking; }
            set { _IsHpBarWorking = value; }
        }

        public bool IsHotKeyWorking
        {
            get { return _IsHotKeyWorking; }
            // Turning hotkey mode on pauses for DelayEachStyle, then blacks out the three
            // keyboards directly, without the device locks or connection flags, so per-key frames
            // start from black. Turning it off writes nothing, and the keys keep their last
            // per-key colours until a style next reaches them.
            set
            {
                _IsHotKeyWorking = value;
                if (value)
                {
                    Thread.Sleep(DelayEachStyle);
                    Device_GK80.Static(0, 0, 0);
                    Device_GE73.Set_Keyboard_Color_All(0, 0, 0);
                    Device_GK50LP.Set_SyncColor_All(0, 0, 0);
                }
            }
        }
        #endregion

        #region 獨家燈效
        // 全燈系統的連動控制

        private void IlluminationMonitor_debuff_death()
        {
            // GE73 gets its desynchronisation pattern, and every other device breathes in the
            // stored colour, red by default.
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_debuff_death.R;
            byte G = RGB_debuff_death.G;
            byte B = RGB_debuff_death.B;
            if (!_IsHotKeyWorking)
                Device_GE73.Style_Keyboard_Desyncronization(SSEColorIndex_debuff_death);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_debuff_death;

        public void Set_Style_debuff_death(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            // Same order as the other NPC styles: abort, record, store colour and index, then
            // start the routine.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.debuff_death;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_debuff_death");
            RGB_debuff_death.R = r;
            RGB_debuff_death.G = g;
            RGB_debuff_death.B = b;
            SSEColorIndex_debuff_death = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_debuff_death);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// NPC給予玩家的負面狀態(橙色速亮閃爍)。
        /// </summary>
        private void IlluminationMonitor_cast_loot()
        {
            // GE73 gets its loot pattern, and every other device breathes in the stored colour,
            // 255, 128, 0 by default.
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_cast_loot.R;
            byte G = RGB_cast_loot.G;
            byte B = RGB_cast_loot.B;
            if (!_IsHotKeyWorking)
                Device_GE73.Style_Keyboard_LootEpic(SSEColorIndex_cast_loot);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_cast_loot;

        public void Set_Style_cast_loot(byte r = 255, byte g = 128, byte b = 0, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.cast_loot;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_cast_loot");
            // Here the index is stored before the colour; both are written before the thread
            // starts, so the order does not matter to the routine.
            SSEColorIndex_cast_loot = SSEColorIndex;
            RGB_cast_loot.R = r;
            RGB_cast_loot.G = g;
            RGB_cast_loot.B = b;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_cast_loot);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        /// <summary>
        /// NPC給予玩家的負面呼吸狀態(白色慢亮閃爍)。
        /// </summary>
        private void IlluminationMonitor_debuff_low_oxygen()
        {
            // GE73 gets its low-oxygen pattern, and every other device breathes in the stored
            // colour, white by default.
            Thread.Sleep(DelayEachStyle);
            byte R = RGB_debuff_low_oxygen.R;
            byte G = RGB_debuff_low_oxygen.G;
            byte B = RGB_debuff_low_oxygen.B;
            if (!_IsHotKeyWorking)
                Device_GE73.Style_Keyboard_LowOxygen(SSEColorIndex_debuff_low_oxygen);
            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Breath_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_debuff_low_oxygen;

        public void Set_Style_debuff_low_oxygen(byte r = 255, byte g = 255, byte b = 255, int SSEColorIndex = 1)
        {
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.debuff_low_oxygen;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_debuff_low_oxygen");
            RGB_debuff_low_oxygen.R = r;
            RGB_debuff_low_oxygen.G = g;
            RGB_debuff_low_oxygen.B = b;
            SSEColorIndex_debuff_low_oxygen = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_debuff_low_oxygen);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();

        }

        private void IlluminationMonitor_basic_warrior()
        {
            // MB控制時要增加延遲避免有不統一燈效(GE73-ED Bug)
            Thread.Sleep(DelayEachStyle);
            // GE73 gets its melee-attack pattern, and every other device gets the stored colour as
            // a static write, red by default.
            byte R = RGB_basic_warrior.R;
            byte G = RGB_basic_warrior.G;
            byte B = RGB_basic_warrior.B;

            if (!_IsHotKeyWorking)
                Device_GE73.Style_Keyboard_MeleeAtk(SSEColorIndex_basic_warrior);

            foreach (var item in Enum.GetValues(typeof(AllDevice.Enum_SupportDevices)))
            {
                if ((int)item == (int)Enum_SupportDevices.GE73 || (int)item == (int)Enum_SupportDevices.All_Device)
                {
                    continue;
                }
                Set_LED_Static_Thread((int)item, R, G, B);
            }
        }

        //------------------------------------------
        // 燈效類別
        //------------------------------------------
        int SSEColorIndex_basic_warrior;

        public void Set_Style_basic_warrior(byte r = 255, byte g = 0, byte b = 0, int SSEColorIndex = 1)
        {
            // Same sequence as the other NPC styles; the routine reads RGB_basic_warrior and
            // SSEColorIndex_basic_warrior after its pause.
            Set_StopThread();
            CurrentStyle = (int)Enum_Styles.basic_warrior;
            if (IsServer)
                CRegistry.SetKeyValue("", "Value", JavaScriptSerialize(new DemoSync(CurrentStyle, 0, r, g, b, 0, 0)), RegistryValueKind.String);
            logw.Log_Write("Style_basic_warrior");
            RGB_basic_warrior.R = r;
            RGB_basic_warrior.G = g;
            RGB_basic_warrior.B = b;
            SSEColorIndex_basic_warrior = SSEColorIndex;
            ThreadStart_TimerSync = new ThreadStart(IlluminationMonitor_basic_warrior);
            Thread_TimerSync = new System.Threading.Thread(ThreadStart_TimerSync);
            Thread_TimerSync.Start();
        }

        #endregion

    }
}
