using MysticLight_AllDevice.Device.Keyboard.GK80.Animation;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using MsiHid;

namespace MysticLight_AllDevice.Device.Keyboard.GK80
{
    public class GK7080
    {
        public const ushort PID_GK80 = 0xB80;

        public const ushort PID_GK70 = 0xB70;

        public IntPtr device = IntPtr.Zero;

        // Version of firmware info.
        public string Version = "";

        public Thread Thread_GK80 = null;

        // Animation - lowHP
        public bool Animation_LowHP()
        {
            bool result = true;

            // Each animation runs on a new foreground thread, so the process stays alive until
            // every step finishes. Each step applies Step_All[i], waits 30 ms, then applies
            // Step_All_b[i], with no wait before the next step. Step_All_b needs at least as many
            // entries as Step_All. Each row is key, r, g, b.
            ThreadStart start1 = delegate
            {
                for (int i = 0; i < LowHP.Step_All.Count; i++)
                {
                    for (int j = 0; j < LowHP.Step_All[i].GetLength(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            LowHP.Step_All[i][j, 0],
                            LowHP.Step_All[i][j, 1],
                            LowHP.Step_All[i][j, 2],
                            LowHP.Step_All[i][j, 3]
                            );
                    }
                    Thread.Sleep(30);
                    for (int j = 0; j < LowHP.Step_All_b[i].GetLength(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            LowHP.Step_All_b[i][j, 0],
                            LowHP.Step_All_b[i][j, 1],
                            LowHP.Step_All_b[i][j, 2],
                            LowHP.Step_All_b[i][j, 3]
                            );
                    }
                }
            };

            Thread t = new Thread(start1);
            t.Start();
            return result;
        }

        // Animation - BulletTime
        public bool Animation_BulletTime(byte r, byte g, byte b)
        {
            bool result = true;

            ThreadStart start1 = delegate
            {
                // Fills the whole board with the base color first; the steps then overwrite single
                // keys.
                Static(r, g, b);
                foreach (var time in BulletTime.Step_All)
                {
                    for (int j = 0; j < time.GetLength(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }
                    Thread.Sleep(50);
                }
            };

            Thread t = new Thread(start1);
            t.Start();
            return result;
        }

        // Animation - Stealh
        public bool Animation_Stealth(byte r, byte g, byte b)
        {
            bool result = true;

            ThreadStart start1 = delegate
            {
                foreach (var time in Stealth.Step_All_RGB(r, g, b))
                {
                    for (int j = 0; j < time.GetLength(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }
                    Thread.Sleep(50);
                }
            };

            Thread t = new Thread(start1);
            t.Start();
            return result;
        }

        // Animation - ShadowOfNyx
        public bool Animation_ShadowOfNyx(byte r, byte g, byte b)
        {
            bool result = true;

            // Plays the Stealth frames, then turns 11 random keys pure blue on each frame. The
            // keys may repeat, and Next(144) yields keys 0–143.
            ThreadStart start1 = delegate
            {
                foreach (var time in Stealth.Step_All_RGB(r, g, b))
                {
                    for (int j = 0; j < time.GetLength(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }

                    Random A_Random = new Random();
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);
                    Set_Keyboard_SingleLEDColor((byte)A_Random.Next(144), 0x00, 0x00, 0xFF);

                    Thread.Sleep(50);
                }
            };

            Thread t = new Thread(start1);
            t.Start();
            return result;
        }

        // Animation - Circle
        public bool Animation_Circle(byte r, byte g, byte b)
        {
            bool result = true;

            ThreadStart start1 = delegate
            {
                foreach (var time in MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_All_RGB(r, g, b))
                {
                    // off() sets Static mode to black before each frame, which removes the
                    // previous ring. The final off() leaves the board dark.
                    off();
                    for (int j = 0; j <= time.GetUpperBound(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }
                    Thread.Sleep(50);
                }
                off();
            };

            Thread t = new Thread(start1);
            t.Start();

            return result;
        }

        // Animation - Synchorization
        public bool Animation_Synchorization(byte r, byte g, byte b)
        {
            bool result = true;

            // Unlike the threaded animations, this runs on the caller's thread and blocks for at
            // least 50 ms per frame.
            foreach (var time in Synchorization.Step_All_RGB(r, g, b))
            {
                off();
                result &= Set_Keyboard_SyncColor_Free(time, 0x00, true);
                Thread.Sleep(50);
            }

            off();
            return result;
        }

        // Animation - LevelUp
        public bool Animation_LevelUp(byte r, byte g, byte b)
        {
            bool result = true;

            ThreadStart start1 = delegate
            {
                // Plays the Circle frames in reverse first, then forward, clearing the board
                // between frames and at the end.
                foreach (var time in MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_All_RGB_Reverse(r, g, b))
                {
                    off();
                    for (int j = 0; j <= time.GetUpperBound(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }
                    Thread.Sleep(50);
                }
                off();
                foreach (var time in MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_All_RGB(r, g, b))
                {
                    off();
                    for (int j = 0; j <= time.GetUpperBound(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }
                    Thread.Sleep(50);
                }
                off();
            };

            Thread t = new Thread(start1);
            t.Start();

            return result;
        }

        // Animation - Assassination
        public bool Animation_Assassination()
        {
            bool result = true;

            ThreadStart start1 = delegate
            {
                // There is no pause between steps. Pacing comes only from the sleeps inside each
                // single-key write.
                foreach (var time in Assassination.Step_All)
                {
                    for (int j = 0; j <= time.GetUpperBound(0); j++)
                    {
                        result &= Set_Keyboard_SingleLEDColor(
                            time[j, 0],
                            time[j, 1],
                            time[j, 2],
                            time[j, 3]
                            );
                    }
                }
            };

            Thread t = new Thread(start1);
            t.Start();

            return result;
        }

        // Animation - SpecialSkill
        public bool Animation_SpecialSkill(byte r, byte g, byte b)
        {
            bool result = true;
            // Clears the current profile's custom colors and switches to Custom mode before
            // drawing. This runs on the caller's thread. Every frame passes show true, so each
            // frame also re-sends Custom mode and waits 100 ms.
            Set_DeleteCustomizedModeLEDColor(0x00);
            Thread.Sleep(1);
            Set_LED_Mode((byte)Enum_Styles.Custom);
            Thread.Sleep(1);
            foreach (var time in SpecialSkill.Step_All_RGB(r, g, b))
            {
                result &= Set_Keyboard_Color_Free(time, 0x00, true);
                Thread.Sleep(1);
            }
            return result;
        }

        // Animation - ShieldBreak
        public bool Animation_ShieldBreak()
        {
            bool result = true;
            // Same sequence as Animation_SpecialSkill, but with fixed frames instead of a color.
            Set_DeleteCustomizedModeLEDColor(0x00);
            Thread.Sleep(1);
            Set_LED_Mode((byte)Enum_Styles.Custom);
            Thread.Sleep(1);
            foreach (var time in ShieldBreak.Step_All)
            {
                result &= Set_Keyboard_Color_Free(time, 0x00, true);
                Thread.Sleep(1);
            }
            return result;
        }

        /// <summary>
        /// Takes only column 0 of each row as the key number and gives every key the same color.
        /// keys needs at least one column, and the output has one row per input row.
        /// </summary>
        public static byte[,] KeyAndRGB(byte[,] keys, byte r, byte g, byte b)
        {
            byte[,] Output = new byte[keys.GetLength(0), 4];
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                Output[i, 0] = keys[i, 0];
                Output[i, 1] = r;
                Output[i, 2] = g;
                Output[i, 3] = b;
            }

            return Output;
        }

        public enum Enum_Styles : int
        {
            Static = 0x00,  // Static
			Wave = 0x01,    // Gradient
			Rainbow = 0x02, // Rainbow
			Cross = 0x03,   // Cross
			Star = 0x04,    // Star
			Raindrop = 0x05, // Raindrop
			Breathing = 0x06,// Breathing
			Dimming = 0x07, // Dimming
			Snake = 0x08,   // Snake
			Word = 0x09,    // Word
			Custom = 0x0A,    // Custom mode
			LOL = 0x0B, CS_GO = 0x0C, Overwatch = 0x0D    // Game Mode (Not Use)
        };

        /// <summary>
        /// Every method given Profile 0 uses this value, so profile 0 itself can't be addressed. It
        /// stays 0x01 until Get_CurrentProfile reads a reply whose byte 3 is 0.
        /// </summary>
        internal static byte CurrentProfile = 0x01;

        // For SpecialSkill, that contain info of GK80 change version which need per key support
        // <Version String, versions>
        public static Dictionary<string, byte> GK7080PerKeySupportVersion = new Dictionary<string, byte>
        {
            {"S2405", 29 },
            {"S2543", 35 },
            {"S2671", 35 },
            {"S2672", 35 },
            {"S2544", 28 },
            {"S2669", 28 },
            {"S2670", 28 }
        };

        private bool CheckPerKeySupport(string versionString)
        {
            bool result = false;
            int parched_version = 0;
            int extend_version = 0;
            string product_version = "";
            try
            {
                // If "S2405V" is absent, IndexOf returns -1 and the two digits are read from
                // offset 5. The second number follows the first "S2" in the string. Example: a
                // string starting "S2405V29" gives 29 for both numbers and "S2405" as the product
                // key.
                parched_version = Convert.ToInt32(versionString.Substring(versionString.IndexOf("S2405V") + 6, 2));
                extend_version = Convert.ToInt32(versionString.Substring(versionString.IndexOf("S2") + 6, 2));
                product_version = versionString.Substring(0, 5);
                result = true;
            }
            catch
            {
            }

            // If parsing fails early, parched_version stays 0, the first test is already true, and
            // the table is not consulted. Otherwise the first five characters are used as the
            // table key, and both numbers must reach their table minimums.
            if (parched_version < GK7080PerKeySupportVersion["S2405"] || extend_version < GK7080PerKeySupportVersion[product_version])
            {
                result = false;
            }

            return result;
        }

        // 初始化 GK80/GK70
        public bool Init_GK70AndGK80()
        {
            bool result = false;
            // GK80 is tried first, and GK70 only when no GK80 opens.
            result = Init(PID_GK80);
            if (!result)
            {
                result = Init(PID_GK70);
            }
            // The keyboard must also pass the per-key firmware check. A device that opens but
            // fails the check is closed and reported as not found.
            result &= CheckPerKeySupport(Version);
            
            if (!result)
            {
                CloseDevice();
            }
            return result;
        }

        // Mystic Light Device Init
        public bool Init(ushort Pid, ushort DeviceNumber = 1)
        {
            device = HID_Basic.openMyDevice(0xD22, Pid, 1, 1, DeviceNumber);
            // device stays IntPtr.Zero when no matching keyboard opens, and then nothing is read.
            if (device != IntPtr.Zero)
            {
                // The profile is read before the version. CurrentProfile is static, so it is
                // shared by every instance, and it is what a Profile argument of 0 resolves to.
                Get_CurrentProfile();
                Get_Version(ref Version);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the counts reported for the GK80 and GK70 product IDs.
        /// </summary>
        public static int IsDeviceConnect_GK70AndGK80()
        {
            int out1 = IsDeviceConnect(PID_GK80);
            int out2 = IsDeviceConnect(PID_GK70);

            return (out1 + out2);
        }

        // Check Device isConnect or not.
        public static int IsDeviceConnect(ushort Pid)
        {
            return HID_Basic.IsDeviceConnect_Number(0xD22, Pid, 1, 1);
        }

        public bool CloseDevice()
        {
            int returnValue = HID_Basic.CloseDevice(device);
            // Only a return value of 1 counts as success.
            return (returnValue == 1);
        }

        // Get_Version 
        public bool Get_Version(ref string version_String)
        {
            bool result = true;
            version_String = "";
            byte[] Report = new byte[50];
            Report[0x00] = 0x01;
            Report[0x01] = 0xEA;
            Report[0x02] = 0x02;
            Report[0x03] = 0xB0;
            // Byte 4 holds the XOR of bytes 1–3: 0xEA ^ 0x02 ^ 0xB0 = 0x58. Every packet in this
            // class ends with such an XOR of the bytes after the leading 0x01.
            for (int i = 0x01; i < 0x04; i++)
                Report[0x04] ^= Report[i];
            Thread.Sleep(10);
            result &= HID_Basic.SetFeature(device, Report, 0x08) == 1;
            Thread.Sleep(10);
            byte[] receiveData = new byte[50];
            result &= Get8ByteFeature(ref receiveData);
            // Reads 17 ASCII characters from offset 4, which span three stacked 9-byte reports. If
            // Get8ByteFeature copied only one report, everything from offset 9 is zero and the
            // string ends in NUL characters.
            version_String = Encoding.ASCII.GetString(receiveData, 0x04, 0x11);

            return result;
        }

        int Set_LED_Mode(byte style)
        {
            int result = 1;
            byte[] RPacket = new byte[50];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x03;
            RPacket[0x03] = 0x4A;
            RPacket[0x04] = style;
            for (int i = 1; i < 0x05; i++)
                RPacket[0x05] ^= RPacket[i];

            result = HID_Basic.SetFeature(device, RPacket, 0x08);
            Thread.Sleep(1);
            result = HID_Basic.GetFeature(device, RPacket, 0x09);
            Thread.Sleep(1);

            return result;
        }

        int Set_LED_Parameter(byte r, byte g, byte b, byte brightness = 0x0A, byte speed = 0x00)
        {
            int result = 1;
            byte[] RPacket = new byte[50];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x08;
            RPacket[0x03] = 0x4C;
            RPacket[0x04] = r;
            RPacket[0x05] = g;
            RPacket[0x06] = b;
            RPacket[0x07] = brightness;
            RPacket[0x08] = speed;

            for (int i = 1; i < 0x09; i++)
                RPacket[0x09] ^= RPacket[i];
            result &= HID_Basic.SetFeature(device, RPacket, 0x08);
            
            /*
             * [1]: Packet
	            0x01: Speed
             */
            byte[] RPacket2 = new byte[50];
            RPacket2[0x00] = 0x01;
            // This is the same tail report as in Set_Keyboard_SingleLEDColor. Only 8 bytes went
            // out first, so this report carries RPacket[8] (speed) and the XOR of bytes 1–8, which
            // equals RPacket[9].
            RPacket2[0x01] = speed;
            for (int i = 0x01; i < 0x09; i++)
                RPacket2[0x02] ^= RPacket[i];
            RPacket2[0x03] = 0x00;
            result = HID_Basic.SetFeature(device, RPacket2, 0x08);

            Thread.Sleep(1);
            result = HID_Basic.GetFeature(device, RPacket2, 0x09);
            Thread.Sleep(1);

            return result;
        }

        int Get_CurrentProfile()
        {
            int result = 1;

            byte[] RPacket = new byte[50];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x03;
            RPacket[0x03] = 0x78;
            RPacket[0x04] = 0x0A;
            for (int i = 1; i < 0x05; i++)
            {
                RPacket[0x05] ^= RPacket[i];
            }
            result = HID_Basic.SetFeature(device, RPacket, 0x08);
            Thread.Sleep(10);

            RPacket = new byte[50];
            RPacket[0x00] = 0x01;
            result = HID_Basic.GetFeature(device, RPacket, 0x14);
            // Only a reply with byte 3 equal to 0 updates CurrentProfile; any other reply keeps
            // the previous value.
            if (RPacket[0x03] == 0x00)
            {
                CurrentProfile = RPacket[0x04];
            }
            Thread.Sleep(10);

            return result;
            
        }

        /// <summary>
        /// "Static" Mode - show GK80's backlight.
        /// </summary>
        /// <param name="R">Set Red color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="G">Set Green color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="B">Set Blue color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Static(byte R, byte G, byte B)
        {
            int result = 1;
            Set_LED_Mode((byte)Enum_Styles.Static);
            result &= Set_LED_Parameter(R, G, B);
            if (result == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// "Star" Mode - show GK80's backlight.
        /// </summary>
        /// <param name="R">Set Red color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="G">Set Green color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="B">Set Blue color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Star(byte R, byte G, byte B)
        {
            int result = 1;
            result &= Set_LED_Mode((byte)Enum_Styles.Star);
            result &= Set_LED_Parameter(R, G, B);
            if (result == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// "Breathing" Mode - show GK80's backlight.
        /// </summary>
        /// <param name="R">Set Red color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="G">Set Green color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="B">Set Blue color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Breathing(byte R, byte G, byte B)
        {
            int result = 1;
            result &= Set_LED_Mode((byte)Enum_Styles.Breathing);
            // Breathing and Snake pass speed 0x02. Static and Star use the default speed 0x00 with
            // brightness 0x0A.
            result &= Set_LED_Parameter(R, G, B, 0x0A, 0x02);
            if (result == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// "Flashing" Mode - show GK80's backlight.
        /// </summary>
        /// <param name="R">Set Red color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="G">Set Green color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="B">Set Blue color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Flashing(byte R, byte G, byte B)
        {
            bool result = true;

            byte[] RPacket2 = new byte[50];
            RPacket2[0x00] = 0x01;
            RPacket2[0x01] = 0xEA;
            RPacket2[0x02] = 0x07;
            RPacket2[0x03] = 0x78;
            // This does not go through Set_LED_Mode. It uses command 0x78 with 0x0D in byte 4, and
            // the last payload byte is fixed at 0x03. The checksum sits at index 9, so
            // Send8ByteFeature gets length 10 and splits the packet into two reports.
            RPacket2[0x04] = 0x0D;
            RPacket2[0x05] = R;
            RPacket2[0x06] = G;
            RPacket2[0x07] = B;
            RPacket2[0x08] = 0x03;
            for (int i = 1; i < 0x09; i++)
            {
                RPacket2[0x09] ^= RPacket2[i];
            }
            result &= Send8ByteFeature(RPacket2, 0x0A);
            
            return result;
        }

        /// <summary>
        /// "Snake" Mode - show GK80's backlight.
        /// </summary>
        /// <param name="R">Set Red color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="G">Set Green color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="B">Set Blue color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Snake(byte R, byte G, byte B)
        {
            int result = 1;
            result &= Set_LED_Mode((byte)Enum_Styles.Snake);
            result &= Set_LED_Parameter(R, G, B, 0x0A, 0x02);
            if (result == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// "Off" Mode - Close all of GK80's backlight.
        /// </summary>
        public bool off()
        {
            // This leaves the board in Static mode with all colors zero; the Circle animations
            // call it between frames.
            return Static(0x00, 0x00, 0x00);
        }


        /// <summary>
        /// "Rainbow" Mode - show GK80's backlight.
        /// </summary>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Rainbow()
        {
            int result = 1;

            byte[] RPacket = new byte[50];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x03;
            RPacket[0x03] = 0x4A;
            // Sends the Wave value (0x01) as the mode byte, using the same command as Set_LED_Mode
            // but without its 1 ms pauses. No color packet follows.
            RPacket[0x04] = (byte)Enum_Styles.Wave;
            for (int i = 1; i < 0x05; i++)
                RPacket[0x05] ^= RPacket[i];

            result = HID_Basic.SetFeature(device, RPacket, 0x08);
            result = HID_Basic.GetFeature(device, RPacket, 0x09);

            if (result == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// "Circle" Mode - show GK80's backlight.
        /// </summary>
        /// <param name="Size">Set Circle Animation's Size. 0x00 = Off, 0x01 ~ 0x08 is valid value. Default: 0x00</param>
        /// <param name="R">Set Red color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="G">Set Green color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <param name="B">Set Blue color brightness. 0x00 ~ 0xFF is valid value. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Circle(byte Size, byte R, byte G, byte B)
        {
            bool result = true;

            // Sizes above 8 match no case, send nothing and return true.
            switch (Size)
            {
                case 0: // Turn all LEDs off
                    result &= Static(0x00, 0x00, 0x00);
                    break;
                case 1:
                    // Each size draws one Circle step through Set_Keyboard_Color_Free, so the call
                    // ends by switching to Custom mode.
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_1,
                        R, G, B));
                    break;
                case 2:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_2,
                        R, G, B));
                    break;
                case 3:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_3,
                        R, G, B));
                    break;
                case 4:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_4,
                        R, G, B));
                    break;
                case 5:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_5,
                        R, G, B));
                    break;
                case 6:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_6,
                        R, G, B));
                    break;
                case 7:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_7,
                        R, G, B));
                    break;
                case 8:
                    result &= Set_Keyboard_Color_Free(MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_RGB(
                        MysticLight_AllDevice.Device.Keyboard.GK80.Animation.Circle.Step_8,
                        R, G, B));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Set GK80's every key color with independently. Use "Set_Keyboard_Color_Free, because GK80 is support it."
        /// </summary>
        /// <param name="keyNumberAndRGB">Byte[keyNumber, R,G,B], 0x00 ~ 0xFF is valid value, for R, G, B. Default: 0x00</param>
        /// <param name="Profile">GK80 current profile number. 0x00 is defaut. Default: 0x00</param>
        /// <param name="show">"True" is apply new setting, "False" is don't apply. Default: "True"</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Set_Keyboard_SyncColor_Free(byte[,] keyNumberAndRGB, byte Profile = 0x00, bool show = true)
        {
            bool result = true;
            int keyCount = keyNumberAndRGB.GetLength(0);
            byte currentProfile = Profile;
            if (currentProfile == 0)
            {
                currentProfile = CurrentProfile;
            }

            // This uses the same 55-row split as Set_Keyboard_Color_Free. Rows past the 55th
            // recurse through this method, so every part goes out with the 0x0B command.
            if (keyCount > 55)
            {
                byte[,] tempkeyNumberAndRGB_1 = new byte[55, 0x04];
                byte[,] tempkeyNumberAndRGB_2 = new byte[keyCount - 55, 0x04];
                Array.Copy(keyNumberAndRGB, tempkeyNumberAndRGB_1, 55 * 0x04);
                Array.Copy(keyNumberAndRGB, 55 * 0x04, tempkeyNumberAndRGB_2, 0x00, (keyCount - 55) * 0x04);
                result &= _Set_Keyboard_SyncColor_Free(tempkeyNumberAndRGB_1, currentProfile, false);
                result &= Set_Keyboard_SyncColor_Free(tempkeyNumberAndRGB_2, currentProfile, show);
            }
            else
            {
                result &= _Set_Keyboard_SyncColor_Free(keyNumberAndRGB, currentProfile, show);
            }

            // update new color information
            byte[] RPacket = new byte[10];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x03;
            RPacket[0x03] = 0x78;
            RPacket[0x04] = 0x0C;
            for (int i = 1; i < 0x05; i++)
                RPacket[0x05] ^= RPacket[i];

            result &= HID_Basic.SetFeature(device, RPacket, 0x08) == 1;
            result &= HID_Basic.GetFeature(device, RPacket, 0x09) == 1;

            return result;
        }

        /// <summary>
        /// Set GK80's every key color with independently.
        /// </summary>
        /// <param name="keyNumberAndRGB">Byte[keyNumber, R,G,B], 0x00 ~ 0xFF is valid value, for R, G, B. Default: 0x00</param>
        /// <param name="Profile">GK80 current profile number. 0x00 is defaut. Default: 0x00</param>
        /// <param name="show">"True" is apply new setting, "False" is don't apply. Default: "True"</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        bool _Set_Keyboard_SyncColor_Free(byte[,] keyNumberAndRGB, byte Profile = 0x00, bool show = true)
        {
            int result = 1;
            byte[] RTemp = new byte[50];
            byte currentProfile = Profile;
            if (currentProfile == 0)
            {
                currentProfile = CurrentProfile;
            }

            // keyCount can't upper 0x37 for each packet
            if (keyNumberAndRGB.GetLength(0x01) < 0x04 || keyNumberAndRGB.GetLength(0) < 0x01 || keyNumberAndRGB.Rank != 0x02 || keyNumberAndRGB.GetLength(0x00) > 55)
            {
                return false;
            }

            // The layout matches _Set_Keyboard_Color_Free except that there is no profile byte, so
            // rows start at offset 5.
            byte[] RPacket = new byte[(keyNumberAndRGB.Length) + 0x07];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = (byte)(keyNumberAndRGB.Length + 0x04);
            RPacket[0x03] = 0x78;
            RPacket[0x04] = 0x0B;

            for (int i = keyNumberAndRGB.GetLowerBound(0); i <= keyNumberAndRGB.GetUpperBound(0); i++)
            {
                RPacket[0x05 + (0x04 * i)] = keyNumberAndRGB[i, 0];
                RPacket[0x06 + (0x04 * i)] = keyNumberAndRGB[i, 1];
                RPacket[0x07 + (0x04 * i)] = keyNumberAndRGB[i, 2];
                RPacket[0x08 + (0x04 * i)] = keyNumberAndRGB[i, 3];
            }
            for (int i = 1; i < (RPacket.Length - 1); i++)
                RPacket[(RPacket.Length - 1)] ^= RPacket[i];

            // Sends RPacket as reports of one 0x01 byte plus 7 packet bytes. The first chunk
            // starts at RPacket[1] because RTemp[0] already holds 0x01, so the chunks cover bytes
            // 1–7, 8–14 and so on. Example: 55 rows give a 227-byte packet, sent as 33 reports,
            // the last holding 2 bytes.
            int packetOffset = 0;
            while (packetOffset < RPacket.Length)
            {
                Array.Clear(RTemp, 0, RTemp.Length);
                RTemp[0x00] = 0x01;
                int copyLength = RPacket.Length - packetOffset;
                if (copyLength > 0x07)
                {
                    copyLength = 0x07;
                }
                if (packetOffset == 0)
                {
                    packetOffset++;
                    Array.Copy(RPacket, packetOffset, RTemp, 0x01, copyLength);
                }
                else
                {
                    Array.Copy(RPacket, packetOffset, RTemp, 0x01, copyLength);
                }
                packetOffset = packetOffset + copyLength;
                result &= HID_Basic.SetFeature(device, RTemp, (uint)RTemp.Length);
            }
            HID_Basic.GetFeature(device, RTemp, 0x0A);
            Thread.Sleep(1);

            return true;
        }

        /// <summary>
        /// Set GK80's every key color with independently.
        /// </summary>
        /// <param name="keyNumberAndRGB">Byte[keyNumber, R,G,B], 0x00 ~ 0xFF is valid value, for R, G, B. Default: 0x00</param>
        /// <param name="Profile">GK80 current profile number. 0x00 is defaut. Default: 0x00</param>
        /// <param name="show">"True" is apply new setting, "False" is don't apply. Default: "True"</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Set_Keyboard_Color_Free(byte[,] keyNumberAndRGB, byte Profile = 0x00, bool show = true)
        {
            bool result = true;
            int keyCount = keyNumberAndRGB.GetLength(0);
            byte currentProfile = Profile;
            if (currentProfile == 0)
            {
                currentProfile = CurrentProfile;
            }

            // A packet holds at most 55 rows. The first 55 go out with show false, and the rest
            // recurse with the caller's show, so the switch to Custom mode and its 100 ms wait
            // happen once, after the last part. Example: 144 rows go as 55, 55 and 34. The flat
            // Array.Copy counts of 55 * 4 require exactly four columns per row.
            if (keyCount > 55)
            {
                byte[,] tempkeyNumberAndRGB_1 = new byte[55, 0x04];
                byte[,] tempkeyNumberAndRGB_2 = new byte[keyCount - 55, 0x04];
                Array.Copy(keyNumberAndRGB, tempkeyNumberAndRGB_1, 55 * 0x04);
                Array.Copy(keyNumberAndRGB, 55 * 0x04, tempkeyNumberAndRGB_2, 0x00, (keyCount - 55) * 0x04);
                result &= _Set_Keyboard_Color_Free(tempkeyNumberAndRGB_1, currentProfile, false);
                result &= Set_Keyboard_Color_Free(tempkeyNumberAndRGB_2, currentProfile, show);
            }
            else
            {
                result &= _Set_Keyboard_Color_Free(keyNumberAndRGB, currentProfile, show);
            }

            return result;
        }

        /// <summary>
        /// Set GK80's every key color with independently.
        /// </summary>
        /// <param name="keyNumberAndRGB">Byte[keyNumber, R,G,B], 0x00 ~ 0xFF is valid value, for R, G, B. Default: 0x00</param>
        /// <param name="Profile">GK80 current profile number. 0x00 is defaut. Default: 0x00</param>
        /// <param name="show">"True" is apply new setting, "False" is don't apply. Default: "True"</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        bool _Set_Keyboard_Color_Free(byte[,] keyNumberAndRGB, byte Profile = 0x00, bool show = true)
        {
            int result = 1;
            byte[] RTemp = new byte[50];
            byte currentProfile = Profile;
            if (currentProfile == 0)
            {
                currentProfile = CurrentProfile;
            }

            // keyCount can't upper 0x37 for each packet
            if (keyNumberAndRGB.GetLength(0x01) < 0x04 || keyNumberAndRGB.GetLength(0) < 0x01 || keyNumberAndRGB.Rank != 0x02 || keyNumberAndRGB.GetLength(0x00) > 55)
            {
                return false;
            }

            // Layout: 0x01, 0xEA, length, 0x78, 0x06, profile, then 4 bytes per row from offset 6,
            // then the XOR of every byte from index 1 in the last byte. With 55 rows the length
            // byte is 220 + 4 = 224, which still fits in a byte.
            byte[] RPacket = new byte[(keyNumberAndRGB.Length) + 0x07];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = (byte)(keyNumberAndRGB.Length + 0x04);
            RPacket[0x03] = 0x78;
            RPacket[0x04] = 0x06;
            RPacket[0x05] = currentProfile;

            for (int i = keyNumberAndRGB.GetLowerBound(0); i <= keyNumberAndRGB.GetUpperBound(0); i++)
            {
                // A row whose key number is 0 leaves its 4-byte slot zeroed. Key 0 can't be
                // colored through this path, and later rows keep their offsets.
                if (keyNumberAndRGB[i, 0] != 0x00)
                {
                    RPacket[0x06 + (0x04 * i)] = keyNumberAndRGB[i, 0];
                    RPacket[0x07 + (0x04 * i)] = keyNumberAndRGB[i, 1];
                    RPacket[0x08 + (0x04 * i)] = keyNumberAndRGB[i, 2];
                    RPacket[0x09 + (0x04 * i)] = keyNumberAndRGB[i, 3];
                }
            }
            for (int i = 1; i < (RPacket.Length - 1); i++)
                RPacket[(RPacket.Length - 1)] ^= RPacket[i];

            // This uses the same chunking as _Set_Keyboard_SyncColor_Free, with a 1 ms sleep after
            // each report. On Windows a 1 ms sleep can last a whole timer tick, so 33 reports take
            // well over 33 ms.
            int packetOffset = 0;
            while (packetOffset < RPacket.Length)
            {
                Array.Clear(RTemp, 0, RTemp.Length);
                RTemp[0x00] = 0x01;
                int copyLength = RPacket.Length - packetOffset;
                if (copyLength > 0x07)
                {
                    copyLength = 0x07;
                }
                if (packetOffset == 0)
                {
                    packetOffset++;
                    Array.Copy(RPacket, packetOffset, RTemp, 0x01, copyLength);
                }
                else
                {
                    Array.Copy(RPacket, packetOffset, RTemp, 0x01, copyLength);
                }
                packetOffset = packetOffset + copyLength;
                result &= HID_Basic.SetFeature(device, RTemp, (uint)RTemp.Length);
                Thread.Sleep(1);
            }
            HID_Basic.GetFeature(device, RTemp, 0x09);
            Thread.Sleep(1);

            if (show)
            {
                // The new colors show only after this switch to Custom mode.
                result &= Set_LED_Mode((byte)Enum_Styles.Custom);
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// Clean all of GK80's 'Color Setting'. After it, All LED will turn to "Static" and "White".
        /// </summary>
        /// <param name="Profile">GK80 current profile number. 0x00 is defaut. Default: 0x00</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public int Set_DeleteCustomizedModeLEDColor(byte Profile = 0x00)
        {
            int result = 1;
            byte currentProfile = Profile;
            // Profile 0 means CurrentProfile, as in every Profile parameter of this class.
            if (currentProfile == 0)
            {
                currentProfile = CurrentProfile;
            }

            byte[] RPacket = new byte[50];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x04;
            RPacket[0x03] = 0x78;
            RPacket[0x04] = 0x08;
            RPacket[0x05] = currentProfile;
            for (int i = 0x01; i < 0x06; i++)
                RPacket[0x06] ^= RPacket[i];

            result = HID_Basic.SetFeature(device, RPacket, 0x08);
            Thread.Sleep(1);
            result = HID_Basic.GetFeature(device, RPacket, 0x09);
            Thread.Sleep(1);
            return result;
        }

        /// <summary>
        /// Set GK80's every key color with independently.
        /// </summary>
        /// <param name="key">GK80's number. 0x00 ~ 0x90 is valid value.</param>
        /// <param name="r">R color value. 0x00 ~ 0xFF is valid value.</param>
        /// <param name="g">G color value. 0x00 ~ 0xFF is valid value.</param>
        /// <param name="b">B color value. 0x00 ~ 0xFF is valid value.</param>
        /// <returns>return True when it success, return False it happen error.</returns>
        public bool Set_Keyboard_SingleLEDColor(byte key, byte r, byte g, byte b)
        {
            int result = 1;
            /*
             * [0]: Normal packet
             * [1]: Profile
             * [2]~[9]:
            * [0]: Command Type
	            02: Keyboard
	            03: Mouse
            * [1]: Key number
            * [2]: R
            * [3]: G
            * [4]: B
            * 0x00, 0x00, 
            */
            byte[] RPacket = new byte[10];
            RPacket[0x00] = 0x01;
            RPacket[0x01] = 0xEA;
            RPacket[0x02] = 0x07;
            RPacket[0x03] = 0x78;
            RPacket[0x04] = 0x02;
            RPacket[0x05] = key;
            RPacket[0x06] = r;
            RPacket[0x07] = g;
            RPacket[0x08] = b;
            for (int i = 1; i < 0x09; i++)
            {
                RPacket[0x09] ^= RPacket[i];
            }
            result &= HID_Basic.SetFeature(device, RPacket, 0x08);

            // The first SetFeature sends only bytes 0–7 of RPacket, so this report carries the
            // rest after its own 0x01. Byte 1 is RPacket[8] (b), and byte 2 is the XOR of bytes
            // 1–8, which equals the checksum in RPacket[9].
            byte[] RPacket2 = new byte[10];
            RPacket2[0] = 0x01;
            RPacket2[1] = b;
            for (int i = 1; i < 0x09; i++)
                RPacket2[2] ^= RPacket[i];
            RPacket2[3] = 0x00;
            result = HID_Basic.SetFeature(device, RPacket2, 0x08);

            Thread.Sleep(1);
            result = HID_Basic.GetFeature(device, RPacket2, 0x09);
            Thread.Sleep(1);
            if (result == 1)
                return true;
            else
                return false;
        }

        private bool Send8ByteFeature(byte[] data, int length)
        {
            bool result = true;
            // A request of up to 8 bytes goes out as one report and is answered by a 9-byte read.
            if (length <= 8)
            {
                result &= HID_Basic.SetFeature(device, data, 8) == 1;
                result &= HID_Basic.GetFeature(device, data, 9) == 1;
                Thread.Sleep(1);
            }
            else
            {
                // Sends data from index 1 in 7-byte slices, each behind its own 0x01. Example:
                // Flashing passes length 10, so i takes the values 1 and 8 and two reports go out.
                // data must extend at least 7 bytes past the last start index.
                for (int i = 1; i < length; i = i + 7)
                {
                    byte[] sendPacket = new byte[8];
                    sendPacket[0] = 0x01;
                    Array.Copy(data, i, sendPacket, 1, 7);
                    result &= HID_Basic.SetFeature(device, sendPacket, 8) == 1;
                }
                result &= HID_Basic.GetFeature(device, data, 0x09) == 1;
            }

            if (result)
                return true;
            else
                return false;
        }

        private bool Get8ByteFeature(ref byte[] data)
        {
            bool result = true;
            int length = 0;
            byte[] getPacket = new byte[9];
            getPacket[0] = 0x01;
            result &= HID_Basic.GetFeature(device, getPacket, 0x09) == 1;
            Thread.Sleep(10);
            // A first byte of 0xED carries a length in byte 1, and data must then hold length + 2
            // bytes and at least 9. Any other first byte leaves length at 0, so only this one
            // report is copied.
            if (getPacket[0] == 0xED)
            {
                length = getPacket[1];
                if (data.Length < (length + 2) || data.Length < 9)
                {
                    return false;
                }
            }

            if (length <= 7)
            {
                Array.Copy(getPacket, 0, data, 0, 9);
            }
            else
            {
                Array.Copy(getPacket, 0, data, 0, 9);
                // Reports are stored back to back with their leading byte included, at offsets 0,
                // 9, 18 and so on, so offsets in data count report bytes too.
                for (int i = 9; i < length; i = i + 9)
                {
                    Array.Clear(getPacket, 0, getPacket.Length);
                    getPacket[0] = 0x01;
                    result &= HID_Basic.GetFeature(device, getPacket, 0x09) == 1;
                    Thread.Sleep(10);
                    Array.Copy(getPacket, 0, data, i, 9);
                }
            }

            return result;
        }

    }
}
