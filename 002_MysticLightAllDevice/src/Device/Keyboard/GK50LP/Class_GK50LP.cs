/*
 * Controls a HID keyboard's lighting, found by the VID, PID, interface and collection constants,
 * by writing 65-byte output reports through HID_Basic. Init opens the handle that every later
 * write uses, and CloseDevice releases it. Before building a packet, a lighting call puts the
 * keyboard into style or per-key remote control mode, and the last mode sent is cached so a repeat
 * switch is skipped. Each packet is built in the shared Data_W buffer, written, and followed by a
 * 1 ms sleep. Style calls wrap their style packet between a group packet and an apply packet,
 * while per-key colours are split into packets of at most 15 keys.
 */
using System;
using System.Collections.Generic;
using MsiHid;

namespace MysticLight_AllDevice.Device.Keyboard.GK50LP
{
    public class Class_GK50LP
    {
        public const int VID_GK50LP = 0x0DB0;
        public const int PID_GK50LP = 0x0B5B;
        public const int MI_GK50LP = 1;
        public const int COL_GK50LP = 0;
        /// <summary>
        /// 65 bytes per report: the largest per-key packet starts at byte 5 and fills 15 keys times
        /// 4 bytes, ending at 5 + 60 - 1 = 64.
        /// </summary>
        internal const byte DataLength_RW = 65;

        /// <summary>
        /// Handle from Init; it stays IntPtr.Zero until Init succeeds and is set back to zero by a
        /// successful CloseDevice.
        /// </summary>
        internal IntPtr device = IntPtr.Zero;

        /// <summary>
        /// Every command builds its packet in this one buffer, and most commands clear it first.
        /// Calls must therefore not overlap, and a packet built after SetGroupData without clearing
        /// inherits that packet's bytes.
        /// </summary>
        byte[] Data_W = new byte[DataLength_RW];
        byte[] Data_R = new byte[DataLength_RW];

        /// <summary>
        /// Milliseconds slept after each write, so a style change of up to four writes (mode,
        /// group, style, apply) waits at least 4 ms.
        /// </summary>
        private const int DelayEachCommand = 1;
        /// <summary>
        /// Last mode sent with the 0x41 command, as a remoteControlMode value. It reflects only
        /// what this object sent, so a mode change made on the keyboard by anything else is not
        /// seen and a needed switch may be skipped.
        /// </summary>
        internal byte CurrentRemoteControlMode;

        public bool Init()
        {
            device = HID_Basic.openMyDevice_Overlapped(VID_GK50LP, PID_GK50LP, MI_GK50LP, COL_GK50LP, 1);

            if (device != IntPtr.Zero)
            {
                // Reset to Disable (0). Neither StyleControl nor PerKeyControl equals 0, so the
                // first style or per-key call sends a mode switch.
                CurrentRemoteControlMode = 0;
                return true;
            }
            return false;
        }
        public bool CloseDevice()
        {
            int result = 1;
            // The bitwise AND with 1 succeeds only when the returned value has its lowest bit set:
            // 1 gives true, while 0 or 2 give false. On failure the handle is kept.
            result &= HID_Basic.CloseDevice(device);

            if (result == 1)
            {
                device = IntPtr.Zero;
                return true;
            }
            return false;
        }
        public static bool IsDeviceConnect()
        {
            int result = 1;
            // As in CloseDevice, only a return value with its lowest bit set counts as connected.
            // The method is static, so it needs no handle and works before Init.
            result &= HID_Basic.IsDeviceConnect(VID_GK50LP, PID_GK50LP, MI_GK50LP, COL_GK50LP);
            if (result == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends, in order, a mode switch, the group packet for group 0x04, the breathing style
        /// packet and the apply packet. Only the style packet's write decides the return value;
        /// failures of the mode, group and apply writes are not reported.
        /// </summary>
        public bool Set_StyleBreath(byte r, byte g, byte b)
        {
            int result = 0;
            Set_StyleControlMode();

            SetGroupData(0x04);

            // No ClearData runs after SetGroupData, so this packet keeps byte 7 (the group, 0x04)
            // and bytes 10 to 12 (0x99) from the group packet, while bytes 1, 2, 5 and 9 are
            // overwritten here.
            Data_W[1] = 0x56;
            Data_W[2] = 0x21;

            Data_W[5] = 0x00;
            Data_W[6] = 0x30;
            Data_W[9] = 0x09;

            Data_W[13] = r;
            Data_W[14] = g;
            Data_W[15] = b;
            Data_W[16] = 0xFF;
            Data_W[17] = 0x01;
            Data_W[19] = 0x05;

            result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);

            // Apply is sent even when the style write failed.
            Set_ApplyStyle();
            return IntToBoolResult(result);
        }
        /// <summary>
        /// Same sequence as Set_StyleBreath with group 0x04, differing only in bytes 6, 9, 17 and
        /// 19. The leftover group bytes 7 and 10 to 12 stay in this packet too.
        /// </summary>
        public bool Set_StyleRandom(byte r, byte g, byte b)
        {
            int result = 0;
            Set_StyleControlMode();

            SetGroupData(0x04);

            Data_W[1] = 0x56;
            Data_W[2] = 0x21;

            Data_W[5] = 0x00;
            Data_W[6] = 0x40;
            Data_W[9] = 0x10;

            Data_W[13] = r;
            Data_W[14] = g;
            Data_W[15] = b;
            Data_W[16] = 0xFF;
            Data_W[17] = 0x00;
            Data_W[19] = 0x20;

            result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);

            Set_ApplyStyle();
            return IntToBoolResult(result);
        }
        /// <summary>
        /// Uses group 0x06 and fixed 0xFF bytes at 13 to 15 instead of caller colours, plus bytes
        /// 22 and 23, which the other two styles leave zero. Byte 7 carries 0x06 over from
        /// SetGroupData.
        /// </summary>
        public bool Set_StyleWave()
        {
            int result = 0;
            Set_StyleControlMode();

            SetGroupData(0x06);

            Data_W[1] = 0x56;
            Data_W[2] = 0x21;

            Data_W[5] = 0x00;
            Data_W[6] = 0x32;
            Data_W[9] = 0x10;

            Data_W[13] = 0xFF;
            Data_W[14] = 0xFF;
            Data_W[15] = 0xFF;
            Data_W[16] = 0xFF;
            Data_W[17] = 0x00;
            Data_W[19] = 0x08;
            Data_W[22] = 0x04;
            Data_W[23] = 0x08;

            result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);

            Set_ApplyStyle();
            return IntToBoolResult(result);
        }

        /// <summary>
        /// Sets one colour for the whole keyboard with a single 0xC0 packet whose byte 2 is 0x00,
        /// where per-key packets use 0x01. No group or apply packet is sent.
        /// </summary>
        public bool Set_SyncColor_All(byte r, byte g, byte b)
        {
            // Switching to PerKeyControl costs one extra write after a style call and none after
            // another per-key call.
            Set_PerKeyControlMode();

            int result = 0;

            ClearData();

            Data_W[1] = 0xC0;
            Data_W[2] = 0x00;

            Data_W[5] = r;
            Data_W[6] = g;
            Data_W[7] = b;
            result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);

            return IntToBoolResult(result);
        }

        /// <summary>
        /// Splits the rows into packets of at most 15 by sending the first 15 and recursing on the
        /// rest; 40 rows become 15, then 15, then 10, which is three packets. The result is true
        /// only if every packet succeeded, but a failed packet does not stop later ones.
        /// </summary>
        public bool Set_SyncColor_PerKey(byte[,] keyNumberAndRGB)
        {
            bool result = true;
            int KeysCount = keyNumberAndRGB.GetLength(0);
            if (KeysCount > 15)
            {
                byte[,] keyNumberAndRGB_1 = new byte[15, 4];
                byte[,] keyNumberAndRGB_2 = new byte[KeysCount - 15, 4];
                // Array.Copy treats both 2-D arrays as flat row-major sequences, so the 15 * 4
                // offsets assume rows exactly 4 bytes wide; input row 15 starts at flat element
                // 60.
                Array.Copy(keyNumberAndRGB, 0, keyNumberAndRGB_1, 0, 15 * 4);
                Array.Copy(keyNumberAndRGB, 15 * 4, keyNumberAndRGB_2, 0, ((KeysCount - 15) * 4));

                result &= this._Set_SyncColor_PerKey(keyNumberAndRGB_1);
                result &= this.Set_SyncColor_PerKey(keyNumberAndRGB_2);
            }
            else
            {
                // An empty array also lands here and is rejected by the length check, so zero rows
                // returns false without any write.
                result &= this._Set_SyncColor_PerKey(keyNumberAndRGB);
            }

            return result;
        }

        /// <summary>
        /// Sends one 0xC0 packet with sub-command 0x01 for 1 to 15 rows. Invalid shapes return
        /// false before the mode switch, so nothing is written.
        /// </summary>
        private bool _Set_SyncColor_PerKey(byte[,] keyNumberAndRGB)
        {
            int result = 0;

            //驗證輸入陣列長寬
            if ((keyNumberAndRGB.GetLength(1) < 4) || (keyNumberAndRGB.GetLength(0) < 1) || (keyNumberAndRGB.Rank != 2) || (keyNumberAndRGB.GetLength(0) > 15))
            {
                return false;
            }

            Set_PerKeyControlMode();

            ClearData();

            Data_W[1] = 0xC0;
            Data_W[2] = 0x01;

            // The row count goes in byte 3 and the entries start at byte 5, leaving byte 4 zero.
            Data_W[3] = (byte)(keyNumberAndRGB.GetLength(0));

            // Row i fills bytes 5 + 4i to 8 + 4i: row 2 fills 13 to 16, and row 14 fills 61 to 64,
            // the last bytes of the 65-byte buffer. Columns past 3 are ignored.
            for (int i = 0; i < keyNumberAndRGB.GetLength(0); i++)
            {
                Data_W[(i * 4) + 5] = keyNumberAndRGB[i, 0];
                Data_W[(i * 4) + 6] = keyNumberAndRGB[i, 1];
                Data_W[(i * 4) + 7] = keyNumberAndRGB[i, 2];
                Data_W[(i * 4) + 8] = keyNumberAndRGB[i, 3];
            }
            result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);
            return IntToBoolResult(result);
        }


        /// <summary>
        /// Sends 0x41 with the mode in byte 2. The cache is updated even when the write fails, so
        /// later calls for the same mode skip resending it.
        /// </summary>
        private bool Set_RemoteControlMode(byte mode)
        {
            int result = 0;
            ClearData();

            Data_W[1] = 0x41;

            Data_W[2] = mode;

            result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            CurrentRemoteControlMode = mode;
            System.Threading.Thread.Sleep(DelayEachCommand);
            return IntToBoolResult(result);
        }

        /// <summary>
        /// Sent after each style packet with 0x51 and 0x28 in bytes 1 and 2; the callers discard
        /// its result.
        /// </summary>
        private bool Set_ApplyStyle()
        {
            ClearData();
            Data_W[1] = 0x51;

            Data_W[2] = 0x28;
            int result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);
            return IntToBoolResult(result);
        }

        /// <summary>
        /// Clears the buffer and writes the 0x56 sub-command 0x15 packet with the group in byte 7.
        /// The bytes it sets stay in Data_W for the style packet that follows, and the callers
        /// discard its return value.
        /// </summary>
        private bool SetGroupData(byte Group)
        {
            ClearData();
            Data_W[1] = 0x56;
            Data_W[2] = 0x15;
            Data_W[5] = 0x01;
            Data_W[7] = Group;
            Data_W[9] = 0x99;
            Data_W[10] = 0x99;
            Data_W[11] = 0x99;
            Data_W[12] = 0x99;
            int result = HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            System.Threading.Thread.Sleep(DelayEachCommand);
            return IntToBoolResult(result);
        }
        /// <summary>
        /// Writes a 0x56 sub-command 0x20 request, then reads the reply into Data_R; neither call's
        /// result is checked.
        /// </summary>
        private void GetGroupData()
        {
            ClearData();
            Data_W[1] = 0x56;
            Data_W[2] = 0x20;
            HID_Basic.WriteDeviceOutput_Overlapped(device, Data_W, DataLength_RW);
            HID_Basic.ReadDeviceInput_Overlapped(device, Data_R, DataLength_RW);

            System.Threading.Thread.Sleep(DelayEachCommand);
            // Bytes 0 to 30 of the reply are zeroed after the read, leaving only bytes 31 to 64 in
            // Data_R.
            Array.Clear(Data_R, 0x00, 31);
        }

        /// <summary>
        /// Clears both buffers, so any data read earlier into Data_R is lost when the next command
        /// starts.
        /// </summary>
        private void ClearData()
        {
            Array.Clear(Data_W, 0x00, DataLength_RW);
            Array.Clear(Data_R, 0x00, DataLength_RW);
        }

        /// <summary>
        /// Any return of 1 or more counts as success, and 0 or a negative value as failure; unlike
        /// CloseDevice, a return of 2 counts as success here.
        /// </summary>
        private bool IntToBoolResult(int result)
        {
            if (result >= 1)
                return true;

            return false;
        }

        /// <summary>
        /// Skips the 0x41 write when the cached mode already matches.
        /// </summary>
        private void Set_PerKeyControlMode()
        {
            if (CurrentRemoteControlMode != (byte)remoteControlMode.PerKeyControl)
                Set_RemoteControlMode((byte)remoteControlMode.PerKeyControl);
        }
        private void Set_StyleControlMode()
        {
            if (CurrentRemoteControlMode != (byte)remoteControlMode.StyleControl)
                Set_RemoteControlMode((byte)remoteControlMode.StyleControl);
        }
        public static class KeyMatrix
        {
            /// <summary>
            /// These codes start at 0x100 (256), above the single-byte range of Windows virtual-key
            /// codes, so they cannot collide with real keys in the dictionary.
            /// </summary>
            public enum PELRAVEL_SpecialKey
            {
                PELRAVEL_KeypadEnter = 0x100,
                PELRAVEL_Fn = 0x101,
                PELRAVEL_MR = 0x102,
                LED_NumLock = 0x103,
                LED_CapsLock = 0x104,
                LED_Scroll = 0x105,
            }

            /// <summary>
            /// Keyed by Windows virtual-key code, for example 65 for A; values are PageStatus
            /// indices cast to byte. Keys with no virtual-key code of their own use
            /// PELRAVEL_SpecialKey values, such as keypad Enter, since main Enter is 13. Only the
            /// side-specific modifier codes 160 to 165 are keyed; the generic Shift, Ctrl and Alt
            /// codes 16, 17 and 18 have no entry.
            /// </summary>
            public static Dictionary<int, byte> WindowsKeyToGE73KeyConverter = new Dictionary<int, byte>()
            {
                {65, (byte)PageStatus.A},
                {66, (byte)PageStatus.B},
                {67, (byte)PageStatus.C},
                {68, (byte)PageStatus.D},
                {69, (byte)PageStatus.E},
                {70, (byte)PageStatus.F},
                {71, (byte)PageStatus.G},

                {72, (byte)PageStatus.H},
                {73, (byte)PageStatus.I},
                {74, (byte)PageStatus.J},
                {75, (byte)PageStatus.K},
                {76, (byte)PageStatus.L},
                {77, (byte)PageStatus.M},
                {78, (byte)PageStatus.N},

                {79, (byte)PageStatus.O},
                {80, (byte)PageStatus.P},
                {81, (byte)PageStatus.Q},
                {82, (byte)PageStatus.R},
                {83, (byte)PageStatus.S},
                {84, (byte)PageStatus.T},
                {85, (byte)PageStatus.U},

                {86, (byte)PageStatus.V},
                {87, (byte)PageStatus.W},
                {88, (byte)PageStatus.X},
                {89, (byte)PageStatus.Y},
                {90, (byte)PageStatus.Z},

                {49, (byte)PageStatus.KEY_1},
                {50, (byte)PageStatus.KEY_2},

                {51, (byte)PageStatus.KEY_3},

                {52, (byte)PageStatus.KEY_4},

                {53, (byte)PageStatus.KEY_5},
                {54, (byte)PageStatus.KEY_6},
                {55, (byte)PageStatus.KEY_7},
                {56, (byte)PageStatus.KEY_8},
                {57, (byte)PageStatus.KEY_9},
                {48, (byte)PageStatus.KEY_0},

                {13, (byte)PageStatus.ENTER},

                {27, (byte)PageStatus.ESC},
                {8, (byte)PageStatus.BACKSPACE},
                {9, (byte)PageStatus.TAB},
                {32, (byte)PageStatus.SPACE},

                {189, (byte)PageStatus.NEG},
                {187, (byte)PageStatus.EQUATION},

                {219, (byte)PageStatus.L_BRACKETS},
                {221, (byte)PageStatus.R_BRACKETS},
                {220, (byte)PageStatus.BACKSLASH},

                {186, (byte)PageStatus.SEMICOLON},

                {222, (byte)PageStatus.APOSTROPHE},

                {192, (byte)PageStatus.TILDE},

                {188, (byte)PageStatus.COMMA},

                {190, (byte)PageStatus.DOT},

                {191, (byte)PageStatus.SLASH},

                {20, (byte)PageStatus.CAP},

                {112, (byte)PageStatus.F1},
                {113, (byte)PageStatus.F2},
                {114, (byte)PageStatus.F3},
                {115, (byte)PageStatus.F4},
                {116, (byte)PageStatus.F5},
                {117, (byte)PageStatus.F6},
                {118, (byte)PageStatus.F7},
                {119, (byte)PageStatus.F8},
                {120, (byte)PageStatus.F9},
                {121, (byte)PageStatus.F10},
                {122, (byte)PageStatus.F11},
                {123, (byte)PageStatus.F12},

                {44, (byte)PageStatus.PRINT},
                {145, (byte)PageStatus.SCROLL},
                {19, (byte)PageStatus.PAUSE},
                {45, (byte)PageStatus.INSERT},
                {36, (byte)PageStatus.HOME},
                {33, (byte)PageStatus.PGUP},

                {46, (byte)PageStatus.DEL},
                {35, (byte)PageStatus.END},
                {34, (byte)PageStatus.PGDN},
                {39, (byte)PageStatus.R_ARROW},
                {37, (byte)PageStatus.L_ARROW},
                {40, (byte)PageStatus.DN_ARROW},
                {38, (byte)PageStatus.UP_ARROW},
                {144, (byte)PageStatus.NUM_LOCK},
                {111, (byte)PageStatus.NUM_DIV},
                {106, (byte)PageStatus.NUM_STAR},
                {109, (byte)PageStatus.NUM_NEG},
                {107, (byte)PageStatus.NUM_PLUS},
                {(int)PELRAVEL_SpecialKey.PELRAVEL_KeypadEnter, (byte)PageStatus.NUM_ENTER},

                {97, (byte)PageStatus.NUM_1},
                {98, (byte)PageStatus.NUM_2},
                {99, (byte)PageStatus.NUM_3},
                {100, (byte)PageStatus.NUM_4},
                {101, (byte)PageStatus.NUM_5},
                {102, (byte)PageStatus.NUM_6},
                {103, (byte)PageStatus.NUM_7},
                {104, (byte)PageStatus.NUM_8},
                {105, (byte)PageStatus.NUM_9},
                {96, (byte)PageStatus.NUM_0},
                {110, (byte)PageStatus.NUM_DOT},

                {162, (byte)PageStatus.L_CTRL},
                {160, (byte)PageStatus.L_SHIFT},
                {164, (byte)PageStatus.L_ALT},
                {91, (byte)PageStatus.L_WIN},
                {92, (byte)PageStatus.R_WIN},
                {163, (byte)PageStatus.R_CTRL},
                {161, (byte)PageStatus.R_SHIFT},
                {165, (byte)PageStatus.R_ALT},
                {(int)PELRAVEL_SpecialKey.PELRAVEL_Fn, (byte)PageStatus.FN0},

                {(int)PELRAVEL_SpecialKey.LED_NumLock, (byte)PageStatus.L_NUM},
                {(int)PELRAVEL_SpecialKey.LED_CapsLock, (byte)PageStatus.L_CAP},
                {(int)PELRAVEL_SpecialKey.LED_Scroll, (byte)PageStatus.L_SCR}
            };

            /// <summary>
            /// Key indices, cast to byte for the dictionary; the largest, NUM_ENTER at 0x83 (131),
            /// fits a byte. Values are not contiguous, and CODE45 takes 0x0A implicitly as the
            /// member after A = 0x09. In the dictionary, L_NUM, L_CAP and L_SCR are reached only
            /// through the LED_ special keys.
            /// </summary>
            public enum PageStatus
            {
                //[CODEX PAGE 1]
                ESC = 0x00,		//ESC
                TILDE = 0x01,	// (`~]	
                TAB = 0x02,	//TAB
                CAP = 0x03,	//CAP LOCK

                L_SHIFT = 0x04,	//Left Shift	
                L_CTRL = 0x05,		//Left Ctrl		

                KEY_1 = 0x07,		//1!			
                Q = 0x08,		//Q	
                A = 0x09,			//A		
                CODE45,		//					

                L_WIN = 0x0B,		//LEFT WINDOW		
                F1 = 0x0C,		//F1		

                KEY_2 = 0x0D,		//2@			
                W = 0x0E,		//W	
                S = 0x0F,		//S			
                Z = 0x10,		//Z		

                L_ALT = 0x11,		//Left Alt		
                F2 = 0x12,		//F2		

                KEY_3 = 0x13,		//3#			
                E = 0x14,		//E	
                D = 0x15,		//D			
                X = 0x16,		//X		

                F3 = 0x18,		//F3		
                KEY_4 = 0x19,		//4$			
                R = 0x1A,		//R	
                F = 0x1B,		//F			
                C = 0x1C,		//C		

                F4 = 0x1E,		//F4		
                KEY_5 = 0x1F,		//5%			
                T = 0x20,		//T	
                G = 0x21,		//G			
                V = 0x22,		//V		

                KEY_6 = 0x25,		//6^			
                Y = 0x26,		//Y	
                H = 0x27,		//H			
                B = 0x28,		//B		

                SPACE = 0x29,		//Space		
                F5 = 0x2A,		//F5		
                KEY_7 = 0x2B,		//7&			
                U = 0x2C,		//U	
                J = 0x2D,		//J			
                N = 0x2E,		//N		

                F6 = 0x30,		//F6		

                KEY_8 = 0x31,		//8*			
                I = 0x32,		//I	
                K = 0x33,		//K			
                M = 0x34,		//M		

                F7 = 0x36,		//F7		
                KEY_9 = 0x37,		//9(			
                O = 0x38,		//O	
                L = 0x39,		//L			
                COMMA = 0x3A,		//,<		

                F8 = 0x3C,		//F8		
                KEY_0 = 0x3D,		//0)			
                P = 0x3E,		//P	
                SEMICOLON = 0x3F,		//;:	
                DOT = 0x40,		//.>		

                R_ALT = 0x41,	//Right Alt	
                F9 = 0x42,		//F9		
                NEG = 0x43,		//-_			
                L_BRACKETS = 0x44,		//[{			
                APOSTROPHE = 0x45,		//'"			
                SLASH = 0x46,		///?		

                F10 = 0x48,		//F10		

                EQUATION = 0x49,		//=+			
                R_BRACKETS = 0x4A,		//]}	
                R_WIN = 0x4D,	//Right Win		
                F11 = 0x4E,		//F11		

                R_SHIFT = 0x52,	//Right Shift		
                FN0 = 0x53,		//FN		
                F12 = 0x54,		//F12		
                BACKSPACE = 0x55,		//Backspace			
                BACKSLASH = 0x56,		//\|	
                ENTER = 0x57,	//R_ENTER		
                R_CTRL = 0x59,	//Right Ctrl		
                PRINT = 0x5A,		//Print Screen		

                //[CODEX PAGE 2]
                INSERT = 0x5B,		//Insert		
                DEL = 0x5C,		//Delete		

                L_ARROW = 0x5F,		//Left Arrow		
                SCROLL = 0x60,		//Scroll lock		
                HOME = 0x61,		//Home		
                END = 0x62,		//End		

                UP_ARROW = 0x64,		//Up Arrow		
                DN_ARROW = 0x65,		//Down Arrow		
                PAUSE = 0x66,		//Pause Break		
                PGUP = 0x67,		//Page Up		
                PGDN = 0x68,		//Page Down		

                R_ARROW = 0x6B,		//Right Arrow		
                L_NUM = 0x6C,		//Num Lock LED			
                NUM_LOCK = 0x6D,		//Num Lock				
                NUM_7 = 0x6E,		//7 Home			
                NUM_4 = 0x6F,		//4 			
                NUM_1 = 0x70,		//1 End			
                NUM_0 = 0x71,		//0 Ins			
                L_CAP = 0x72,		//Caps Lock LED				
                NUM_DIV = 0x73,		///         				
                NUM_8 = 0x74,		//8 			
                NUM_5 = 0x75,		//5 			
                NUM_2 = 0x76,		//2 			
                L_SCR = 0x78,		//Scroll Lock LED                
                NUM_STAR = 0x79,		//*         				
                NUM_9 = 0x7A,		//9 			
                NUM_6 = 0x7B,		//6 			
                NUM_3 = 0x7C,		//3 			
                NUM_DOT = 0x7D,		//. Del		
                NUM_NEG = 0x7F,		//-         				
                NUM_PLUS = 0x80,		//+         				
                NUM_ENTER = 0x83,		//Enter      				
            }
        }

        /// <summary>
        /// Byte 1 values of the packets. The methods above write the same numbers as literals (0x41
        /// mode, 0x51 apply, 0x56 group and style, 0xC0 colours) rather than through this enum.
        /// </summary>
        public enum Command : byte
        {
            RemoteControlMode = 0x41,
            SetWritableData = 0x51,
            GetWritableData = 0x52,
            LEDEffectCommand = 0x56,
            SetLED = 0xC0,
        }

        /// <summary>
        /// Values sent in byte 2 of the 0x41 packet and cached in CurrentRemoteControlMode; Disable
        /// matches the value Init sets.
        /// </summary>
        public enum remoteControlMode : byte
        {
            Disable = 0x00,
            StyleControl = 0x01,
            PerKeyControl = 0x02,
        }
    }
}
