/*
 * Declares the native entry points of the IcMSIDll library and wraps a few of its LED calls in
 * instance methods that remember the last applied lighting state. Callers use the static extern
 * methods directly for scanning, activation, profiles, DPI, sensor settings, buttons, macros and
 * firmware, passing the public constants as command, method and function codes. The Set_Style_*
 * methods compare the requested mode with CurrentStyle and send ledControl and ledBrightness only
 * when it changes. They then push the colour through ledColoring, packed by RGBtoREF. All native
 * calls go through the same relative DLL path, so every feature depends on that one library being
 * found.
 */
using System;
using System.Runtime.InteropServices;

namespace MysticLight_AllDevice.Device.Mouse.GM70
{
    public class Class_GM70
    {
        public int[] CurrentRGB = new int[33];

        public byte[] byData = new byte[64];

        public Class_GM70()
        {
        }
        /// <summary>
        /// The result codes overlap the command codes: 1 is both C_MSGID_CMD_ENTER_BLD and
        /// C_MSGID_RESULT_SUCCESS. A value here only means something once it is known whether it is
        /// a command or a result.
        /// </summary>
        public const int C_MSGID_DLL = 37121;
        public const int C_MSGID_CMD_ENTER_BLD = 1;
        public const int C_MSGID_RESULT_SUCCESS = 1;
        public const int C_MSGID_RESULT_FALSE = 0;
        public const int C_MSGID_CMD_UPDATE_BLOCK = 2;
        public const int C_MSGID_RESULT_ERROR = -1;
        public const int C_MSGID_RESULT_UPDATE_FINISH = 32767;
        public const int C_MSGID_RESULT_UPDATE_START = 32766;
        public const int C_MSGID_CMD_WR_EEPROM_BLOCK = 3;

        /// <summary>
        /// The report command codes run from 0xA1 to 0xA7 here and continue in decimal below: 168
        /// is 0xA8 and 171 is 0xAB. The whole set is therefore one contiguous range, 0xA1 to 0xAB.
        /// </summary>
        public const int C_RPTCMD_LOCK = 0xA1;
        public const int C_RPTCMD_PFSW = 0xA2;
        public const int C_RPTCMD_DPISW = 0xA3;
        public const int C_RPTCMD_RPS = 0xA4;
        public const int C_RPTCMD_LAUNCH = 0xA5;
        public const int C_RPTCMD_TESTBTN = 0xA6;
        public const int C_RPTCMD_BATTERY_STATUS = 0XA7;

        public const int C_RPTCMD_SMARTMACRO = 168;
        public const int C_RPTCMD_WEB_SHARE = 169;
        public const int C_RPTCMD_RESET2DEFAULT = 170;
        public const int C_RPTCMD_CALI = 171;

        /// <summary>
        /// These LED method codes go in the nMethod argument of ledControl. The Set_Style_* methods
        /// store whichever one they send in CurrentStyle, and C_METHOD_OFF shares its value 0 with
        /// the default of that field.
        /// </summary>
        public const int C_METHOD_OFF = 0;
        public const int C_METHOD_ON = 1;
        public const int C_MTHD_LED_BREATH = 2;
        public const int C_MTHD_LED_RAPIDFIRE = 3;
        public const int C_MTHD_LED_CYCLIC = 4;
        public const int C_MTHD_LED_RANDOM = 5;
        public const int C_MTHD_LED_RAINBOW = 6;
        public const int C_MTHD_LED_MARQUEE = 7;
        public const int C_MTHD_LED_MARQUEE_1 = 8;
        public const int C_MTHD_LED_MARQUEE_2 = 9;
        public const int C_MTHD_LED_MARQUEE_3 = 10;
        public const int C_MTHD_LED_MARQUEE_4 = 11;
        public const int C_MTHD_LED_MARQUEE_5 = 12;

        /// <summary>
        /// This equals the literal 11 that the Set_Style_* methods pass as the LED argument to
        /// ledColoring and ledBrightness.
        /// </summary>
        public const int C_MAX_RGB_LEDS = 11;

        /// <summary>
        /// The function codes are numbered 0 to 21, with 255 for the disabled value, so a disabled
        /// slot sits outside the contiguous range.
        /// </summary>
        public const int C_FUNC_DISABLE = 255;
        public const int C_FUNC_WHEEL = 0;
        public const int C_FUNC_BUTTON = 1;
        public const int C_FUNC_KEYBD = 2;
        public const int C_FUNC_HID = 3;
        public const int C_FUNC_KS_MOUSE = 4;
        public const int C_FUNC_KS_KEYBD = 5;
        public const int C_FUNC_MACRO = 6;
        public const int C_FUNC_TILT_L = 7;
        public const int C_FUNC_TILT_R = 8;
        public const int C_FUNC_DPI_INC = 9;
        public const int C_FUNC_DPI_DEC = 10;
        public const int C_FUNC_CDPI_INC = 11;  //CDPI = continous DPI
        public const int C_FUNC_CDPI_DEC = 12;  //CDPI = continous DPI
        public const int C_FUNC_PFSW = 13;
        public const int C_FUNC_DOF = 14;
        public const int C_FUNC_LAUNCH = 15;
        public const int C_FUNC_AIM = 16;
        public const int C_FUNC_RPS = 17;
        public const int C_FUNC_LOCK = 18;
        public const int C_FUNC_SW_WHEEL = 19;
        public const int C_FUNC_SCRIPT = 20;
        public const int C_FUNC_ADJCPI = 21;  //one button to adjust CPI

        //special for function code
        public const int C_FUNC_CODE_DPICH = 0x16; //DPI +
        /// <summary>
        /// This group continues the numbering after C_FUNC_ADJCPI at 21: 0x16 is 22 and 0x1b is 27.
        /// None of these collide with the 0 to 21 function codes.
        /// </summary>
        public const int C_FUNC_CODE_PFCH = 0x17; //PF +
        public const int C_FUNC_CODE_CPF_INC = 0x18; //CPF +
        public const int C_FUNC_CODE_CPF_DEC = 0x19; //CPF -
        public const int C_FUNC_CODE_SENSOR = 0x1a;
        public const int C_FUNC_CODE_DEFAULT = 0x1b;

        //HID code
        public const int C_HIDCODE_WWW = 0x223;
        /// <summary>
        /// Several of these codes exceed 0xFF; C_HIDCODE_WWW, for example, is 0x223, which is 547.
        /// Wherever these codes are stored or sent they need more than one byte.
        /// </summary>
        public const int C_HIDCODE_EMAIL = 0x18a;
        public const int C_HIDCODE_MEDIA = 0x183;
        public const int C_HIDCODE_PLAY = 0xb0;
        public const int C_HIDCODE_PLAYPAUSE = 0xcd;
        public const int C_HIDCODE_STOP = 0xb7;
        public const int C_HIDCODE_NEXT_TRACK = 0xb5;
        public const int C_HIDCODE_PRE_TRACK = 0xb6;
        public const int C_HIDCODE_VOL_INC = 0xe9;
        public const int C_HIDCODE_VOL_DEC = 0xea;
        public const int C_HIDCODE_MUTE = 0xe2;
        public const int C_HIDCODE_CALCULATOR = 0x192;
        public const int C_HIDCODE_MYCOMPUTER = 0x194;

        /// <summary>
        /// This is a relative path. P/Invoke binds each entry point lazily, so a missing library
        /// surfaces as DllNotFoundException on the first extern call, not when the class loads. A
        /// missing export raises EntryPointNotFoundException for that call only.
        /// </summary>
        private const string DllPath = @"Lib\IcMSIDll.dll";

        //device and result reports
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int scaningConnectedDevices();
        /// <summary>
        /// The I1 return marshaling reads a one-byte native bool rather than the default four-byte
        /// Win32 BOOL. It must match the native return type, or the result is read from the wrong
        /// width.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool activatingDevice(Int32 nDevicePos);	//nDevicePos : device position 
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool activatingGM70();
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool activatingGM70Wireless();
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool activatingGM60();

        /// <summary>
        /// The -1 default is filled in by the C# compiler at each call site, so the native function
        /// always receives an explicit value.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool isMouseDevicePowerOn(Int32 nDevicePos = -1);//if no parameter, showing the current device.
        /// <summary>
        /// The buffer is pinned and passed as a bare pointer, so nCodeSize is the only length the
        /// native side sees, and it must not exceed buffer.Length. With the defaults, a null
        /// pointer and a size of zero are sent.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int updateFirmware(IntPtr hWnd, byte[] buffer = null, Int32 nCodeSize = 0);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getFirmwareVersion();
        /// <summary>
        /// nData is passed by reference as a pointer, so the native side writes the value straight
        /// into the caller's variable.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool readMemoryByte([In] Int32 nAddress, ref Int32 nData);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool writeMemoryByte([In] Int32 nAddress, Int32 nData);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool readSensorByte(Int32 nRegNo, ref Int32 nData); // call readSensorByte to read
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool writeSensorByte(Int32 nRegNo, Int32 nData);   // call writeSensorByte to write
        /// <summary>
        /// byData is a blittable array that is pinned for the duration of the call. Bytes the
        /// native side writes land directly in the caller's array, and nBytes is the only bound the
        /// native code receives.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool readApBlockMemoryByte(Int32 nProfile, byte[] byData, Int32 nBytes);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool writeApBlockMemoryByte(Int32 nProfile, byte[] byData, Int32 nBytes);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool activatingNewFeatures();
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool rebootingDevice();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getConnectedDeviceType(Int32 nDevicePos);

        //profile
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getCurrentProfile();

        /// <summary>
        /// The writeBack parameter here and on the setters below defaults to false at the call site
        /// whenever the caller omits it.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setCurrentProfile([In] Int32 nProfile, Boolean writeBack = false);

        //DPI
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getCurrentDPI();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setCurrentDPI([In] Int32 nDpi, Boolean writeBack = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean adjustCPI([In] Int32 nDpiLevel, [In] Int32 nCpiX, [In] Int32 nCpiY, Boolean writeBack = false);


        //Lift DoF
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getCurrentDoF();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setCurrentDoF([In] Int32 nDoF, Boolean writeBack = false);

        //Angle-Snap
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getCurrentAngleSnap();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setCurrentAngleSnap([In] Int32 nAngle, Boolean writeBack = false);

        //RPS
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getCurrentRPS(Boolean bRfMode = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setCurrentRPS([In] Int32 nRPS, Boolean bRfMode = false, Boolean writeBack = false);

        //acceleration
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getAcceleration();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setAcceleration([In] Int32 nAccl, Boolean writeBack = false);

        //deceleration
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getDeceleration();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setDeceleration([In] Int32 nDecl, Boolean writeBack = false);

        //startSurfaceCalibration
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool startSurfaceCalibration();

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool stopSurfaceCalibration();

        /// <summary>
        /// pLedList may be null with nLength 0, which is how the Set_Style_* methods call it.
        /// Otherwise nLength is the only count the native side gets for the array.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledControl(Int32 nMethod, int[] pLedList, Int32 nLength = 0, Boolean writeBack = false);

        /// <summary>
        /// color uses the packed layout that RGBtoREF produces: red in the low byte, green in the
        /// next, and blue in bits 16 to 23.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledColoring(Int32 nLed, uint color, Boolean writeBack = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledBrightness(Int32 nLed, Int32 nBrightness, Boolean writeBack = false);

        /// <summary>
        /// nColors tells the native side how many packed colours to read from the array, so it must
        /// not exceed color.Length.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledRainbowColoring(uint[] color, Int32 nColors, Boolean writeBack = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledSpeed(Int32 nMethod, Int32 nSpeed, Boolean writeBack = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledBatteryLifeColoring(Int32 nBatLowRaio, uint color, Boolean writeBack = false);

        /// <summary>
        /// nLeds is the only count the native side receives for pLed, so it must not exceed
        /// pLed.Length.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ledBatteryLedConfig(Int32 nTimeBaseOn2Seconds, Int32 nLeds, int[] pLed, Boolean writeBack = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool powerConfig(Int32 nTimeBaseOnMinute, Boolean writeBack = false);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern int getBatteryLife();

        /// <summary>
        /// Unlike most of the boolean imports here, this one has no I1 return attribute, so its
        /// result is marshaled as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern Boolean processDeviceConnectionChanged(IntPtr nEventType, UInt32 dwData = 0u);

        //keypad function
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean setButtonFunction(Int32 nButton, Int32 nFunction, Int32[] nParms = null, Boolean writeBack = false);

        /// <summary>
        /// The function code comes back through the ref argument and nParms is filled in place.
        /// nBytes defaults to 5 and is the only size the native side receives for nParms.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean getButtonFunction(Int32 nButton, ref Int32 nFunction, int[] nParms, Int32 nBytes = 5);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern Int32 resetMouseToDefault();
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern Int32 resetProfileToDefault(Int32 nProfile);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern Int32 readProfile(Int32 nProfile, byte[] buffer = null, Int32 nBytes = 0, char[] szProfileName = null); //buffer & szProfName could be null		
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean writeProfile(Int32 nProfile, byte[] buffer = null, Int32 nBytes = 0, char[] szProfileName = null);

        /// <summary>
        /// The name buffer here is a byte[], while writeMacro takes a char[], so a macro name is
        /// read and written through different element types.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern Int32 readMacro(Int32 nMacro, byte[] buffer, Int32 nBytes, byte[] szMacroName = null);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean writeMacro(Int32 nMacro, byte[] buffer = null, Int32 nBytes = 0, char[] szMacroName = null);

        //monitory report
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean monitorInfoReport(IntPtr hWnd, Boolean bEnable = true);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern IntPtr processInfoReport(UInt32 nInputCode, IntPtr hRawInput);

        //Launchpad
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        public static extern void setupLaunchpad(Int32 nProfile, Int32 nButton, char[] szPath);
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean cleanLaunchpad();

        //EnhancedPointer
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean enablingEnhancedPointer(Boolean bEnable);

        /// <summary>
        /// The converted value is returned through nVal by reference, not through the return value.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean stringToInteger(ref Int32 nVal, char[] str);

        [DllImport(DllPath, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean monitorDeviceConnectionStatus(IntPtr hWnd, Boolean bEnable = true);

        /// <summary>
        /// Packs the channels in COLORREF order with red in the low byte: R=0x12, G=0x34, B=0x56
        /// gives 0x00563412. Each byte is promoted to int before shifting, so B&lt;&lt;16 is at
        /// most 0xFF0000 and the sum never exceeds 0xFFFFFF.
        /// </summary>
        internal static uint RGBtoREF(byte R, byte G, byte B)
        {
            uint rgb = ((uint)(B << 16) + (uint)(G << 8) + R);
            return rgb;
        }
        /// <summary>
        /// These fields hold the cached lighting state, and within this class the Set_Style_*
        /// methods write only CurrentStyle and CurrentR/G/B. CurrentStyle starts at 0, which equals
        /// C_METHOD_OFF, so the first call to any Set_Style_* method always sends ledControl.
        /// </summary>
        public int CurrentProfile;
        public int CurrentStyle;
        public int CurrentBrightness;
        public int CurrentSpeed;
        public int CurrentR;
        public int CurrentG;
        public int CurrentB;
        public int CurrentSync;



        /// <summary>
        /// Switches to steady light only when CurrentStyle is not already C_METHOD_ON, then always
        /// sends the colour, so a repeated call with a new colour costs a single native call. For
        /// example, r=255, g=0, b=0 sends ledColoring(11, 0x0000FF).
        /// </summary>
        internal void Set_Style_StaticRGB(byte r, byte g, byte b)
        {
            if (CurrentStyle != C_METHOD_ON)
            {
                // The mode and then brightness 99 are sent only on a switch. CurrentStyle is
                // assigned whatever these native calls return, so the next call with the same
                // style skips both.
                Class_GM70.ledControl(C_METHOD_ON, null, 0, false);
                Class_GM70.ledBrightness(11, 99, false);
                CurrentStyle = C_METHOD_ON;
            }
            // The colour is cached before ledColoring is called, so CurrentR/G/B hold the last
            // requested colour whatever the call returns.
            CurrentR = r;
            CurrentG = g;
            CurrentB = b;
            Class_GM70.ledColoring(11, Class_GM70.RGBtoREF(r, g, b), false);

        }

        /// <summary>
        /// Follows the same sequence as Set_Style_StaticRGB but with C_MTHD_LED_BREATH. Because
        /// each method stores its own code in CurrentStyle, alternating between the two styles
        /// resends the mode and brightness on every call.
        /// </summary>
        internal void Set_Style_Breathe(byte r, byte g, byte b)
        {
            if (CurrentStyle != C_MTHD_LED_BREATH)
            {
                Class_GM70.ledControl(C_MTHD_LED_BREATH, null, 0, false);
                Class_GM70.ledBrightness(11, 99, false);
                CurrentStyle = C_MTHD_LED_BREATH;
            }
            CurrentR = r;
            CurrentG = g;
            CurrentB = b;
            Class_GM70.ledColoring(11, Class_GM70.RGBtoREF(r, g, b), false);

        }

        /// <summary>
        /// Only switches the mode: no colour is sent and CurrentR/G/B keep their earlier values.
        /// Calling it again while already in rainbow mode makes no native call at all.
        /// </summary>
        internal void Set_Style_Rainbow()
        {
            if (CurrentStyle != C_MTHD_LED_RAINBOW)
            {
                Class_GM70.ledControl(C_MTHD_LED_RAINBOW, null, 0, false);
                Class_GM70.ledBrightness(11, 99, false);
                CurrentStyle = C_MTHD_LED_RAINBOW;
            }
        }
    }
}
