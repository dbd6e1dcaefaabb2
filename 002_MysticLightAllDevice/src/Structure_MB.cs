/*
 * Declares bindings into one native library for motherboard queries, onboard and memory-module LED
 * control, SMBus and EC space access, plus a few plain data types used alongside them. Every entry
 * point shares the same DLL path constant. The library is therefore loaded on the first call to
 * any of them, and a missing or wrong-bitness file shows up as an exception at that call rather
 * than at startup. Each function returns a bool that is marshaled by default as a four-byte Win32
 * BOOL. The two enums supply numeric device and style codes, and MBInfo groups four descriptive
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace MysticLight_AllDevice
{
    public static class MB
    {
        /// <summary>
        /// The path is relative, so where the file is found depends on how the Windows loader
        /// resolves it at run time. Because the library is x86, the host process must run as 32-bit
        /// or the load fails.
        /// </summary>
        internal const string MB_DLL_FileName = "Mystic_Light\\Lib\\MBAPI_x86.dll";

        #region ------------ Base ------------
        /// <summary>
        /// CharSet.Auto marshals these strings as Unicode on NT-based Windows. All four are inputs
        /// only, so nothing the native side writes into them comes back to the caller.
        /// </summary>
        [DllImport(MB_DLL_FileName, CharSet = CharSet.Auto)]
        public static extern bool CheckMBVersion(string _csMB, string _csMBVer, string _csMBMarket, string _csMBSIOInit);

        /// <summary>
        /// For each out BStr, the marshaler converts the returned BSTR into a managed string and
        /// then frees the native copy, so the caller has nothing to release.
        /// </summary>
        [DllImport(MB_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern bool GetDRAMInfo(int slot, [MarshalAs(UnmanagedType.BStr)]out string manufac, [MarshalAs(UnmanagedType.BStr)]out string partnum);

        [DllImport(MB_DLL_FileName)]
        public static extern bool InitialDDRTIMING();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SMBusControl(int addr, int offset, int data);

        /// <summary>
        /// The caller's current value is passed in, and the native result is written back through
        /// the same reference, so pass a variable rather than a literal.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool GetCPUTemp(ref int Temp);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SupportLED();

        [DllImport(MB_DLL_FileName)]
        public static extern bool LEDControl(int ledmode);

        [DllImport(MB_DLL_FileName)]
        public static extern bool LEDBOTControl(int ledmode);

        [DllImport(MB_DLL_FileName)]
        public static extern bool LEDMysticControl(int ledmode);

        [DllImport(MB_DLL_FileName)]
        public static extern bool LEDAudioControl(int ledmode);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetBreathingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticBreathingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetAudioBreathingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetFlashingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticFlashingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetAudioFlashingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetDualBlinkingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetRainbowMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetRainbowBreathingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetRainbowFlashingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticDualBlinkingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetAudioDualBlinkingMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticMarqueeMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticRainbowMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticMeteorMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticLightningMode();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticSequenceMode(int mode);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetLEDModelName(int model);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ResetLED();

        /// <summary>
        /// The channels are plain ints, and nothing here limits them to a colour range; whatever is
        /// passed reaches native code unchanged.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool SetColorMode(int R, int G, int B);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMysticLEDColor(int R, int G, int B);
		
        /// <summary>
        /// Each bool parameter is sent as a four-byte BOOL by default, which matches the marshaling
        /// of the return value.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMusicLED(bool mystic, bool on, int mode);

        /// <summary>
        /// Sixteen ints are passed purely by position, since names do not cross the native
        /// boundary. Their order must match the native signature exactly, because a swapped pair
        /// still compiles.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool RenesasLEDControlV3(
            int index70,
            int index71,
            int index80,
            int index81,
            int index82,
            int index83,
            int cmd,
            int data,
            int r,
            int g,
            int b,
            int e0,
            int e1,
            int e2,
            int e3,
            int e5);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetMusicVolumeV2(int left, int right);

        [DllImport(MB_DLL_FileName)]
        public static extern bool KeepRenesasLED();

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetExtendSequence(int mode);

        /// <summary>
        /// The single bool argument is marshaled as a four-byte BOOL, like the return value.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool CloseLEDControl(bool bBackToDefault);

        [DllImport(MB_DLL_FileName)]
        public static extern bool CheckLANLED();

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlLANLED(int value);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlFANLED(int value);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlBTLED(int value);

        [DllImport(MB_DLL_FileName)]
        public static extern bool CheckBTLED();

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlKingStonDRAMLED(int r, int g, int b, int speed, int style);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlKingStonDRAMLED_X299(int offset, int data);

        /// <summary>
        /// All eight values are ints passed in this order with no range checks on this side.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlCorsairDRAMLED(int changetime, int darktime, int colornum, int r, int g, int b, int brightN, int brightD);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetCorsairDRAMLED(int mode);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlCorsairProDRAMLED(
            int style,
            int colorType,
            int direction,
            int r,
            int g,
            int b,
            int bright,
            int speed);

        [DllImport(MB_DLL_FileName)]
        public static extern bool CorsairProDRAMSync();

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlGALAXDRAMLED(int style, int r, int g, int b);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlGALAXDRAMLED_Byte(int data0, int data1, int data2, int data3);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ControlMICRONDRAMLED(int style, int r, int g, int b);

        [DllImport(MB_DLL_FileName)]
        public static extern bool GSKDDR_Initial();

        [DllImport(MB_DLL_FileName)]
        public static extern bool GSKDDR_RainbowStop();

        [DllImport(MB_DLL_FileName)]
        public static extern bool GSKDDR_MeteorStop();

        [DllImport(MB_DLL_FileName)]
        public static extern bool GSKDDR_MarqueeStop();

        [DllImport(MB_DLL_FileName)]
        public static extern bool GSKDDR_ONOFF(int ledmode);

        /// <summary>
        /// The optional values are compiled into each call site, so omitted arguments are sent as
        /// 0. Changing a default only takes effect in callers that are recompiled.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool GSKDDR_Change(
            int iStyle,
            int iR = 0,
            int iG = 0,
            int iB = 0,
            int iInterval = 0
            );

        [DllImport(MB_DLL_FileName)]
        public static extern bool IT8295QFN_OP(
            int mode,
            int r,
            int g,
            int b,
            int addr
            );

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetECSpace(int Page, int Index, int Data);

        /// <summary>
        /// Uses the same Page and Index pair shape as SetECSpace. The out parameter does not need
        /// to be initialized by the caller, and its value is separate from the success flag that is
        /// returned.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool GetECSpace(int Page, int Index, out int data);

        [DllImport(MB_DLL_FileName)]
        public static extern bool SetECRAM_Mode(int mode);

        /// <summary>
        /// Byte parameters bound each channel to 0–255 by type, unlike the int colour arguments of
        /// the other calls.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool SetECRAM_Color(byte r, byte g, byte b);

        /// <summary>
        /// The queried flag comes back through the out bool, separate from the returned bool that
        /// reports whether the call itself succeeded.
        /// </summary>
        [DllImport(MB_DLL_FileName)]
        public static extern bool CheckECRAM(out bool data);

        [DllImport(MB_DLL_FileName)]
        public static extern bool ReleaseDll();
        #endregion
    }

    /// <summary>
    /// A default MBInfo has all four strings null, so readers must check before using any of them.
    /// </summary>
    public struct MBInfo
    {
        public string Product;
        public string Version;
        public string Chipest_Type;
        public string Market;
    }
    /// <summary>
    /// MysticLight 的裝置代碼
    /// </summary>
    internal enum PELRAVELDeviceId
    {
        /// <summary>
        /// Because this member is 0, it is also the value of default(PELRAVELDeviceId) and of any
        /// field of this type that has not been set.
        /// </summary>
        KB = 0,
        Mouse = 1,
        KB_and_Mouse = 2,
        MouseMat = 3,
    }
    /// <summary>
    /// MysticLight 的風格代碼
    /// </summary>
    internal enum PELRAVELStyleId
    {
        /// <summary>
        /// Codes start at 1, so default(PELRAVELStyleId) is 0 and matches no member.
        /// </summary>
        SpiralRainbow = 1,
        RainbowWave = 2,
        Visor = 3,
        Rain = 4,
        ColorShift = 5,
        ColorPulse = 6,
        ColorWave = 7,
        Ripple = 8,
        Wave = 9,
        SolidColor = 10,
        RainbowPulse = 11,
        SingleBlink = 12,
        DoubleBlink = 13,
        RapidBlink = 14,
        AlternatingRapidBlink = 15,
        Heartbeat = 16,
        OffBeat = 17,
        Breathe = 18,
        SlowBreathe = 19,
        /// <summary>
        /// The codes run without gaps from 1 to 20. Casting an int outside that range still
        /// compiles and produces a value that matches no member.
        /// </summary>
        SlowLongBreathe = 20,
    }
}
