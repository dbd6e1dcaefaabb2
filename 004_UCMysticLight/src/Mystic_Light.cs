/*
 * Declares P/Invoke bindings into several native lighting libraries, plus the enums and plain
 * structs that travel with them. Each static class holds one DLL path constant, and every import
 * in that class binds to that path. Calls go straight to native code with no checks, wrapping or
 * shared state, and nothing here enforces an order between calls. The marshaling attributes decide
 * how bools, strings and structs cross the boundary. Each library is loaded lazily on its first
 * call, so a missing file or export shows up only then, as DllNotFoundException or
 * EntryPointNotFoundException.
 */
using System;
using System.Runtime.InteropServices;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace UC_Mystic_Light
{
    /// <summary>
    /// Both strings are marshaled as BSTRs (length-prefixed COM strings) rather than plain char
    /// pointers; with no StructLayout attribute the struct gets the default sequential layout.
    /// </summary>
    public struct ADL_DriverInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string CatalystVersion;

        [MarshalAs(UnmanagedType.BStr)]
        public string DriverVer;
    }

    #region CoolMaster = CoolMaster Mouse & Key Board
    /// <summary>
    /// All six imports use Cdecl and a relative path that includes a Lib subfolder, unlike the
    /// other classes, so the file must be reachable there from where the loader searches.
    /// </summary>
    static class CoolMaster
    {
        internal const String DLL_FileName = "Mystic_Light\\Lib\\SDKDLL.dll";

        /// <summary>
        /// The enum crosses as its underlying int, so DEV_MMouse_L arrives as 4.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetControlDevice(DEVICE_INDEX devIndex);

        /// <summary>
        /// The I1 attribute makes the marshaler read a single byte, where any nonzero value means
        /// true.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        [return : MarshalAs(UnmanagedType.I1)]
        public static extern bool IsDevicePlug();

        /// <summary>
        /// With no MarshalAs here, both the argument and the result use the default 4-byte BOOL
        /// marshaling, unlike IsDevicePlug above.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool EnableLedControl(bool bEnable);

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SwitchLedEffect(EFF_INDEX iEffectIndex);

        /// <summary>
        /// The compiler supplies the default at each call site, so RefreshLed() sends false.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool RefreshLed(bool bAuto=false);       

        /// <summary>
        /// The components are not clamped here, so a value outside 0 to 255 reaches the native code
        /// unchanged.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetFullLedColor(int r, int g, int b);
    }

    /// <summary>
    /// Values run implicitly from 0 to 4, in declaration order.
    /// </summary>
    public enum DEVICE_INDEX
    {
        DEV_MKeys_L = 0,
        DEV_MKeys_S,
        DEV_MKeys_L_White,
        DEV_MKeys_M_White,
        DEV_MMouse_L
    }

    /// <summary>
    /// Implicit numbering continues from the previous member: EFF_BREATH is 1 and EFF_RAPID_FIRE is
    /// 12. It then jumps to 224, so MULTI_2 to MULTI_4 are 225 to 227, and EFF_OFF is 254.
    /// </summary>
    public enum EFF_INDEX
    {
        EFF_FULL_ON = 0,
        EFF_BREATH,
        EFF_BREATH_CYCLE,
        EFF_SINGLE,
        EFF_WAVE,
        EFF_RIPPLE,
        EFF_CROSS,
        EFF_RAIN,
        EFF_STAR,
        EFF_SNAKE,
        EFF_REC,
        EFF_SPECTRUM,
        EFF_RAPID_FIRE,
        EFF_MULTI_1 = 224,
        EFF_MULTI_2,
        EFF_MULTI_3,
        EFF_MULTI_4,
        EFF_OFF=254
    }
    #endregion

    #region Class_DLL_F7550 = Z270i GAMING PRO CARBON AC(MS-7A67)
    /// <summary>
    /// The single import takes four bytes by value, so each argument must fit 0 to 255; the int
    /// result is returned without interpretation.
    /// </summary>
    static class Class_DLL_F7550
    {
        internal const String DLL_FileName = "Mystic_Light\\NormeDexDll.dll";

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _SetType( byte type,byte tmp1,byte tmp2,byte tmp3);
    }
    #endregion

    #region CORSAIR RGB GPU's
    /// <summary>
    /// The effect builders return void, so a failure is not visible to the caller, and every speed,
    /// mode, direction and color value is passed through as a raw int.
    /// </summary>
    static class CORSAIR
    {
        internal const String DLL_FileName = "Mystic_Light\\MsiCueFX.dll";

        /// <summary>
        /// With no CallingConvention given, this import uses the platform default (Winapi, which is
        /// StdCall on x86 Windows), and its bool result uses 4-byte BOOL marshaling.
        /// </summary>
        [DllImport(DLL_FileName)]
        public static extern bool MSIPerformProtocolHandshake();

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MSIGetLedPositions();

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool MSIGetLedPositionsByDeviceIndex(int deviceIndex);

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateSpiralRainbowEffect(int Device, int Speeds, int CircularDirections);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateRainbowWaveEffect(int Device, int Speeds, int LinearDirections);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateVisorEffect(int Device, int Speeds, int ColorModes, int R1, int G1, int B1, int R2, int G2, int B2);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateRainEffect(int Device, int Speeds, int ColorModes, int R1, int G1, int B1, int R2, int G2, int B2);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateColorShiftEffect(int Device, int Speeds, int ColorModes, int R1, int G1, int B1, int R2, int G2, int B2);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateColorPulseEffect(int Device, int Speeds, int ColorModes, int R1, int G1, int B1, int R2, int G2, int B2);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateColorWaveEffect(int Device, int Speeds, int ColorModes, int LinearDirections, int R1, int G1, int B1, int R2, int G2, int B2);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateRippleEffect(int Device, int R1, int G1, int B1, int TailLength, int Speeds, int Durations);
        /// <summary>
        /// Sided is marshaled as a 4-byte BOOL by default.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateWaveEffect(int Device, int R1, int G1, int B1, int TailLength, int Speeds, int Durations, int Angle, bool Sided);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateSolidColorEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateRainbowPulseEffect(int Device, int Speeds);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateSingleBlinkEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateDoubleBlinkEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateRapidBlinkEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateAlternatingRapidBlinkEffect(int Device, int R1, int G1, int B1, int R2, int G2, int B2);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateHeartbeatEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateOffBeatEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateBreatheEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateSlowBreatheEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXCreateSlowLongBreatheEffect(int Device, int R1, int G1, int B1);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXPlayEffect(int Device);
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void MSILFXControlOnly(bool Control);
    }
    #endregion

    #region Apacer RAM DDR4 Pro/Elite/Extreme V1.XX
    /// <summary>
    /// LEDctrl is declared StdCall while the other three imports in the same DLL are Cdecl; each
    /// declared convention must match how that export was built.
    /// </summary>
    static class Apacer_DDR
    {
        internal const String DLL_FileName = "Mystic_Light\\WinRing0.dll";

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        [return : MarshalAs(UnmanagedType.I1)]
        public static extern bool InitializeOls(); //初始化，安裝驅動程式

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DeinitializeOls(); //解除安裝驅動程式

        /// <summary>
        /// The int result is passed back without interpretation.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LEDGetAddress();

        /// <summary>
        /// The last six parameters have defaults, so a six-argument call sends frame, hue,
        /// saturation, value and autochange as 0 and colormode as 1.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.StdCall)]
        public static extern void LEDctrl(int ledcmd, int pos, int speed, int r, int g, int b, int frame = 0, int hue = 0, int saturation = 0, int value = 0, int autochange = 0, int colormode = 1); //控制LED
    }
    #endregion

    #region Apacer SSD Pro/Poc/Elite/Extreme PCIe SSD
    static class Apacer_SSD
    {
        internal const String DLL_FileName = "Mystic_Light\\LEDControl.dll";

        /// <summary>
        /// The native side fills both out structs; ANSI CharSet and the I1 attribute mean one-byte
        /// characters and a single-byte bool result.
        /// </summary>
        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return : MarshalAs(UnmanagedType.I1)]
        public static extern bool GetSSDInfo(Int32 DevNo, [Out] out ModelNameInfo ModelName, [Out] out FWInfo FW);

        [DllImport(DLL_FileName, CallingConvention = CallingConvention.Cdecl)]
        [return : MarshalAs(UnmanagedType.I1)]
        public static extern bool LED_LEDCtrl(
                                                Int32 DevNo,        // 設置LED之硬碟編號 or 索引值
                                                Int32 style,        // LED樣式
                                                Int32 Color,        // 選擇LED預設顏色
                                                Int32 Color_R,      // Custom Color R 值
                                                Int32 Color_G,      // Custom Color G 值
                                                Int32 Color_B,      // Custom Color B 值
                                                Int32 Brightness,   // 設置LED亮度
                                                Int32 Speed,        // 速度值
                                                Int32 Frame, 	    // 僅用於彩虹樣式之設定
                                                Int32 Hue, 		    // 僅用於彩虹樣式之設定
                                                Int32 Saturation,   // 僅用於彩虹樣式之設定
                                                Int32 Value		    // 僅用於彩虹樣式之設定
                                                );

        /// <summary>
        /// ByValTStr with SizeConst 41 reserves an inline 41-character ANSI buffer, and the string
        /// is read back up to its first null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ModelNameInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)] public String ModelName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct FWInfo
        {
            /// <summary>
            /// Same inline scheme with a 9-character buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)] public String FW;
        }
    }
    #endregion

    /// <summary>
    /// The base type is stated explicitly and values 0 to 4 are numbered explicitly.
    /// </summary>
    public enum GSKILL_EFF_INDEX: int    //效果索引
    {
        NoAnimation = 0,
        Breathing = 1,
        ColorCycle = 2,
        Ripple = 3,
        Wave = 4,
    }

    /// <summary>
    /// With no access modifier this enum is internal to the assembly; values run 0 to 10, with the
    /// Init and Loop styles paired as 5/6, 7/8 and 9/10.
    /// </summary>
    enum GSKDDRStyle
    {
        GSKDDR_Sync= 0, // 省电模式, 假如客户应用需要使用此模式时，需要遍历水晶艺术列表，如果水晶艺术列表不支持此模式则不使用此模式
        GSKDDR_Static = 1,
        GSKDDR_Breathing = 2,
        GSKDDR_Flashing = 3,
        GSKDDR_ColorCycle = 4,
        GSKDDR_MeteorInit = 5,
        GSKDDR_MeteorLoop = 6,
        GSKDDR_RainbowInit = 7,
        GSKDDR_RainbowLoop = 8,
        GSKDDR_MarqueeInit = 9,
        GSKDDR_MarqueeLoop = 10,
    }

    /// <summary>
    /// Three int fields that default to zero; nothing here validates them.
    /// </summary>
    public struct ClockSetting
    {
        public int Clock_OC;
        public int Clock_Gaming;
        public int Clock_Silent;
    }

    /// <summary>
    /// No range is enforced on RPM_Percent here.
    /// </summary>
    public struct FanSetting
    {
        public int RPM_Percent;
    }
}
