/*
 * Drives an LED controller through the MsiHid HID_Basic calls: Init finds and opens the first
 * supported product ID under vendor 0x1462, and every later call uses the handle it stores in
 * device. Lighting goes out as one 162-byte feature report whose first byte is 0x52. Set_AllBoard
 * checks that shape and sends it, and each preset method either builds such a buffer or passes one
 * of the static tables. Set_AllFlashing, Set_AnimusLogin and Set_RainbowWave write into the static
 * AnimusLogin array in place, so their changes stay for every later call and every instance.
 * Volume, firmware, checksum, sensor and reset commands use 64-byte output reports instead, and
 * the reading ones follow the write with a 1 ms pause and an input read.
 */
using System;
using MsiHid;

namespace MysticLight_AllDevice.Device.MB_Z390
{
    /// <summary>
    /// Each instance holds one device handle. Every method except Init, CloseDevice and
    /// IsDeviceConnect passes that handle to HID_Basic as it is, so these methods expect Init to
    /// have returned true; before that the handle is IntPtr.Zero.
    /// </summary>
    public class MB_7B17_LED
    {
        /// <summary>
        /// Init and IsDeviceConnect try these PIDs under VID_PELRAVEL in declaration order, and the
        /// first one that answers wins.
        /// </summary>
        public enum SupportList
        {
            MS_7B17 = 0x7B17,
            MS_7B12 = 0x7B12,
            MS_1720 = 0x1720
        }

        /// <summary>
        /// Vendor ID that Init and IsDeviceConnect pair with every PID in SupportList.
        /// </summary>
        public const int VID_PELRAVEL = 0x1462;
        public const int VID_7B12_Boot = 0x0416;

        public const int PID_7B12_Boot = 0x3F00;

        public const byte MaxDataLength_7B12 = 162;
        public const byte MaxDataLength_7B92 = 162;

        /// <summary>
        /// Keeps 0x7B17 until Init succeeds, then holds the PID that actually opened.
        /// </summary>
        public ushort PID = 0x7B17;

        /// <summary>
        /// Handle returned by openMyDevice_Read. It is IntPtr.Zero until Init opens a device, and
        /// it goes back to IntPtr.Zero after CloseDevice succeeds.
        /// </summary>
        private IntPtr device = IntPtr.Zero;
        /// <summary>
        /// Byte count that Set_AllBoard and Get_AllBoard require in the caller's buffer and pass as
        /// the transfer length. Init sets it to 162 whichever PID opens.
        /// </summary>
        public byte MaxDataLength = 162;

        public enum Enum_Brightness
        {
            Off = 0,
            Level_10 = 0x01,
            Level_20 = 0x02,
            Level_30 = 0x03,
            Level_40 = 0x04,
            Level_50 = 0x05,
            Level_60 = 0x06,
            Level_70 = 0x07,
            Level_80 = 0x08,
            Level_90 = 0x09,
            Level_100 = 0x0A,
        }

        public enum Enum_Speed
        {
            Low = 0x00,
            Medium = 0x01,
            High = 0x02
        }

        /// <summary>
        /// Raw mode codes that Set_AllFlashing, Set_AnimusLogin and Set_RainbowWave write into the
        /// mode bytes at offsets 0x0B, 0x15, 0x29 and 0x8D.
        /// </summary>
        public enum Enum_LightingMode
        {
            Disable = 0x00,
            NoAnimation = 0x01,
            Breathing = 0x02,
            Flashing = 0x03,
            DoubleFlashing = 0x04,
            Lighting = 0x05,
            PELRAVELMarquee = 0x06,
            Meteor = 0x07,
            WaterDrop = 0x08,
            PELRAVELRainbow = 0x09,
            POP = 0x0A,
            RAP = 0x0B,
            JAZZ = 0x0C,
            Play = 0x0D,
            Movie = 0x0E,
            ColorRing = 0x0F,
            Planetary = 0x10,
            DoubleMeteor = 0x11,
            Energy = 0x12,
            Blink = 0x13,
            Clock = 0x14,
            ColorPulse = 0x15,
            ColorShift = 0x16,
            ColorWave = 0x17,
            Marquee = 0x18,
            Rainbow = 0x19,
            RainbowWave = 0x1A,
            Visor = 0x1B,
            JRainbow = 0x1C,
            RainbowFlahing = 0x1D,
            RainbowDoubleFlashing = 0x1E,
            Random = 0x1F,
            FANControl = 0x20,
            Disable2 = 0x21,
            ColorRingFlashing = 0x22,
            ColorRingDoubleFlashing = 0x23,
            Stack = 0x24
        }

        public enum Enum_LL120OuterIndividual
        {
            UnIndividual = 0x00,
            Individual = 0x01
        }

        public enum Enum_ColorSelection
        {
            RainbowColor = 0x00,
            UserDefined = 0x01

        }

        public enum Enum_StripeOrFan
        {
            Stripe = 0x00,//設定風扇為燈條型態
            Fan = 0x01
        }
        public enum Enum_OnboardSync
        {
            UnSync = 0x00,
            Sync = 0x01
        }
        public enum Enum_FanType
        {
            SP = 0x00,
            HD = 0x01,
            LL = 0x02
        }
        public enum Enum_CombineJRGB
        {
            UnCombine = 0x00,
            Combine = 0x01
        }
        public enum Enum_LEDArea
        {
            JRGB1 = 0x01,//0x01 + 0x0A*n, n = 0~4
            JPIPE1 = 0x0B,//0x0B + 0x0A*n, n = 0~1
            JPIPE2 = 0x15,
            JRAINBOW1 = 0x1F,
            JRAINBOW2 = 0x2A,
            JCORSAIR = 0x35,
            JCORSAIR_OuterLL120 = 0x40,
            OnboardLED = 0x4A,
            CPU1 = 0x54,// 0x54 + 0x0A*n, n = 0~1
            PUMP1 = 0x5E,
            SYS_FAN1 = 0x68,//0x68 + 0x0A*n, n = 0~7
            SYS_FAN2 = 0x72,
            SYS_FAN3 = 0x7c,
            SYS_FAN4 = 0x86,
            SYS_FAN5 = 0x90,
            SYS_FAN6 = 0x9A,
            SYS_FAN7 = 0xA4,
            SYS_FAN8 = 0xAE,
        }


        /// <summary>
        /// Stops at the first PID that opens. If none opens it returns false and leaves PID, device
        /// and MaxDataLength as they were.
        /// </summary>
        public bool Init()
        {
            IntPtr returnDevice = IntPtr.Zero;
            // Enum.GetValues returns members sorted by value, not in declaration order, so the
            // PIDs are tried as 0x1720, then 0x7B12, then 0x7B17.
            foreach (SupportList pID in Enum.GetValues(typeof(SupportList)))
            {
                returnDevice = HID_Basic.openMyDevice_Read(VID_PELRAVEL, (ushort)pID);
                if (returnDevice != IntPtr.Zero)
                {
                    PID = (ushort)pID;
                    device = returnDevice;
                    // Both constants are 162, so MaxDataLength ends up 162 whichever branch runs.
                    if ((ushort)pID == 0x7B92)
                    {
                        MaxDataLength = MaxDataLength_7B92;
                    }
                    else
                    {
                        MaxDataLength = MaxDataLength_7B12;
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 關閉 HID Device
        /// </summary>
        public bool CloseDevice()
        {
            // The handle is cleared only when CloseDevice returns 1. Any other result keeps the
            // handle, so a later call can try the close again.
            int iRet = HID_Basic.CloseDevice(device);
            if (iRet == 1)
            {
                device = IntPtr.Zero;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Static probe that opens nothing and does not touch PID. It returns true as soon as any
        /// SupportList PID reports a connected count above zero, trying them in the same value
        /// order as Init.
        /// </summary>
        public static bool IsDeviceConnect()
        {
            int iRet = 0;
            foreach (SupportList pID in Enum.GetValues(typeof(SupportList)))
            {
                iRet = HID_Basic.IsDeviceConnect_Number(VID_PELRAVEL, (ushort)pID);
                if (iRet > 0)
                {
                    return true;
                }
            }
            if (iRet > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 設定 7B17 led data
        /// </summary>
        public bool Set_AllBoard(byte[] data)
        {
            // The length check runs first, so an empty array returns false before data[0] is read.
            // For example, a 100-byte buffer fails against a MaxDataLength of 162.
            if (data.Length < MaxDataLength)
            {
                return false;
            }
            // Byte 0 must be 0x52, the report ID that Set_AllStatic writes and that all four
            // static tables start with.
            if (data[0] != 0x52 || data.Length < MaxDataLength)
            {
                return false;
            }

            // Exactly MaxDataLength is passed as the length, so bytes past that point in a longer
            // array are not counted.
            int iRet = HID_Basic.SetFeature(device, data, MaxDataLength);
            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the board state into the caller's buffer. The caller must set data[0] to 0x52
        /// beforehand, because the same length and report-ID checks as in Set_AllBoard run before
        /// GetFeature.
        /// </summary>
        public bool Get_AllBoard(byte[] data)
        {
            if (data.Length < MaxDataLength)
            {
                return false;
            }
            if (data[0] != 0x52 || data.Length < MaxDataLength)
            {
                return false;
            }

            // Only a result of exactly 1 counts as success, and data then holds up to
            // MaxDataLength bytes from the device.
            int iRet = HID_Basic.GetFeature(device, data, MaxDataLength);
            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one 64-byte output report: 0xCC filler, command bytes 0x01 and 0xC0 at the start,
        /// and the three levels at bytes 3 to 5. Byte 2 keeps the filler value.
        /// </summary>
        public bool Set_Volume(byte main, byte left, byte right)
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            for (int i = 0; i < writedata.Length; i++)
            {
                writedata[i] = 0xCC;
            }
            byte temp_main = main;
            byte temp_left = left;
            byte temp_right = right;
            // Each level is capped at 100, so a main value of 150 goes out as 100, while 100 or
            // less passes unchanged.
            if (temp_main > 100)
            {
                temp_main = 100;
            }
            if (temp_left > 100)
            {
                temp_left = 100;
            }
            if (temp_right > 100)
            {
                temp_right = 100;
            }

            writedata[0] = 0x01;
            writedata[1] = 0xC0;
            writedata[3] = temp_main;
            writedata[4] = temp_left;
            writedata[5] = temp_right;
            // iRet starts at 1 and the write result is ANDed into it, so it stays 1 only if that
            // result has bit 0 set. A result of 1 gives true, while 0 or 2 gives false.
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends command 0xB0 and reads a 64-byte reply. Reply byte 2 carries the version as two
        /// nibbles.
        /// </summary>
        public bool Get_FwVersion_APROM(ref byte highVersion, ref byte lowVersion)
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            byte[] readdata = new byte[0x40];
            for (int i = 0; i < writedata.Length; i++)
            {
                writedata[i] = 0xCC;
            }
            writedata[0x00] = 0x001;
            writedata[0x01] = 0xB0;
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            // Waits 1 ms between sending the request and reading its reply.
            System.Threading.Thread.Sleep(1);
            iRet &= HID_Basic.ReadDeviceInput(device, readdata, (ulong)(readdata.Length));
            // Reply byte 0x23 gives highVersion 2 and lowVersion 3. Both outputs are assigned from
            // readdata even when a call failed, so check the return value before using them.
            highVersion = (byte)(readdata[0x02] >> 0x04);
            lowVersion = (byte)(readdata[0x02] & 0x0F);
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same exchange as Get_FwVersion_APROM, using command 0xB6 instead of 0xB0.
        /// </summary>
        public bool Get_FwVersion_LDROM(ref byte highVersion, ref byte lowVersion)
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            byte[] readdata = new byte[0x40];
            for (int i = 0; i < writedata.Length; i++)
            {
                writedata[i] = 0xCC;
            }
            writedata[0x00] = 0x001;
            writedata[0x01] = 0xB6;
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            System.Threading.Thread.Sleep(1);
            iRet &= HID_Basic.ReadDeviceInput(device, readdata, (ulong)(readdata.Length));
            highVersion = (byte)(readdata[0x02] >> 0x04);
            lowVersion = (byte)(readdata[0x02] & 0x0F);
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends command 0xB4 and returns reply bytes 8 and 9 unchanged as the high and low
        /// checksum bytes. Like the version getters, it assigns them whatever the result.
        /// </summary>
        public bool Get_FwCheckSum_APROM(ref byte highCheckSum, ref byte lowCheckSum)
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            byte[] readdata = new byte[0x40];
            for (int i = 0; i < writedata.Length; i++)
            {
                writedata[i] = 0xCC;
            }
            writedata[0x00] = 0x001;
            writedata[0x01] = 0xB4;
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            System.Threading.Thread.Sleep(1);
            iRet &= HID_Basic.ReadDeviceInput(device, readdata, (ulong)(readdata.Length));
            highCheckSum = readdata[0x08];
            lowCheckSum = readdata[0x09];
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same exchange as Get_FwCheckSum_APROM, using command 0xB8.
        /// </summary>
        public bool Get_FwCheckSum_LDROM(ref byte highCheckSum, ref byte lowCheckSum)
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            byte[] readdata = new byte[0x40];
            for (int i = 0; i < writedata.Length; i++)
            {
                writedata[i] = 0xCC;
            }
            writedata[0x00] = 0x001;
            writedata[0x01] = 0xB8;
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            System.Threading.Thread.Sleep(1);
            iRet &= HID_Basic.ReadDeviceInput(device, readdata, (ulong)(readdata.Length));
            highCheckSum = readdata[0x08];
            lowCheckSum = readdata[0x09];
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Requests readings for ChipID and copies the 14 reply bytes readdata[9] through
        /// readdata[22] into data[0] through data[13].
        /// </summary>
        public bool Get_TemperatureAndVoltage(byte ChipID, ref byte[] data)
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            byte[] readdata = new byte[0x40];
            // Arrays shorter than 14 return false before any I/O. Longer arrays keep their bytes
            // from index 14 onward.
            if (data.Length < 14)
            {
                return false;
            }
            // Unlike the other requests, this one is not pre-filled with 0xCC, so every byte
            // except 0, 1, 9 and 10 stays zero.
            writedata[0x00] = 0xFA;
            writedata[0x01] = ChipID;
            writedata[0x09] = 0x01;
            writedata[0x0A] = 0xFE;
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            System.Threading.Thread.Sleep(1);
            iRet &= HID_Basic.ReadDeviceInput(device, readdata, (ulong)(readdata.Length));
            for (int i = 0; i < 14; i++)
            {
                data[i] = readdata[9 + i];
            }
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends command 0xD0 and neither waits for nor reads a reply.
        /// </summary>
        public bool Set_ResetMCU()
        {
            int iRet = 0x01;
            byte[] writedata = new byte[0x40];
            for (int i = 0; i < writedata.Length; i++)
            {
                writedata[i] = 0xCC;
            }
            writedata[0x00] = 0x001;
            writedata[0x01] = 0xD0;
            iRet &= HID_Basic.WriteDeviceOutput(device, writedata, (ulong)(writedata.Length));
            if (iRet == 0x01)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 使用預設 Lighting 全部固定顏色
        /// </summary>
        public bool Set_AllStatic(byte R, byte G, byte B)
        {
            // Builds a fresh zeroed buffer, so any byte not set below goes out as zero and the
            // static tables are left untouched.
            byte[] dataBuf = new byte[162];
            dataBuf[0x00] = 0x52;                       // report ID

            byte Speed = 0x00;
            byte Mode = 0x0A;
            // Mode 0x0A shifted left by 2 is 0x28, and with Speed 0 the Style byte is 0x28.
            byte Style = (byte)(Mode << 2 | Speed);     // [1:0] speed, [5:2] style
            byte CloseColorful = 0x01;
            // Adds bit 7 to Style: 0x80 | 0x28 | 0 = 0xA8.
            byte Style_CloseColorful = (byte)(CloseColorful << 7 | Mode << 2 | Speed);
            byte Brightness = 0x80;
            byte Combination = 0x01;
            byte Index = 0x01;
            byte Direction = 0x01;
            byte Direction_Fan = 0x01;
            // 0x80 | 0x01 = 0x81.
            byte Setting_Fan = (byte)(Combination << 7 | Direction_Fan);
            // 0x80 | (0x01 << 1) | 0x01 = 0x83.
            byte Setting_Onboard = (byte)(Combination << 7 | Index << 1 | Direction);

            // Each block below uses the same layout from its base offset: 0x01 at the base, R, G
            // and B at +1 to +3, the style byte at +4 and a setting byte at +8. The blocks start
            // at 0x01, 0x0B, 0x15, 0x29 and 0x97.
            dataBuf[0x01] = 0x01;
            dataBuf[0x02] = R;
            dataBuf[0x03] = G;
            dataBuf[0x04] = B;
            dataBuf[0x05] = Style;
            dataBuf[0x09] = Brightness;

            dataBuf[0x0B] = 0x01;
            dataBuf[0x0C] = R;
            dataBuf[0x0D] = G;
            dataBuf[0x0E] = B;
            dataBuf[0x0F] = Style;
            dataBuf[0x13] = Brightness;

            dataBuf[0x15] = 0x01;
            dataBuf[0x16] = R;
            dataBuf[0x17] = G;
            dataBuf[0x18] = B;
            dataBuf[0x19] = Style;
            // This block puts Setting_Onboard at +8 in place of Brightness, and 0x18 at +9.
            dataBuf[0x1D] = Setting_Onboard;
            dataBuf[0x1E] = 0x18;

            dataBuf[0x29] = 0x01;
            dataBuf[0x2A] = R;
            dataBuf[0x2B] = G;
            dataBuf[0x2C] = B;
            // This block uses the bit-7 style byte (0xA8) and Setting_Fan (0x81) in place of Style
            // and Brightness.
            dataBuf[0x2D] = Style_CloseColorful;
            dataBuf[0x31] = Setting_Fan;

            dataBuf[0x97] = 0x01;
            dataBuf[0x98] = R;
            dataBuf[0x99] = G;
            dataBuf[0x9A] = B;
            dataBuf[0x9B] = Style;
            dataBuf[0x9F] = Brightness;

            // The buffer is 162 bytes with 0x52 first, so it passes Set_AllBoard's checks while
            // MaxDataLength is 162.
            return Set_AllBoard(dataBuf);
        }

        /// <summary>
        /// 使用預設 Lighting 全部閃爍
        /// </summary>
        public bool Set_AllFlashing(byte r, byte g, byte b)
        {
            // Writes the Flashing code and the colour into four blocks of the shared AnimusLogin
            // table, at 0x29, 0x8D, 0x0B and 0x15, then sends the whole table. These bytes stay
            // changed for later presets that use the table.
            AnimusLogin[0x29] = (byte)Enum_LightingMode.Flashing;
            AnimusLogin[0x2A] = r;    //R
            AnimusLogin[0x2B] = g;    //G
            AnimusLogin[0x2C] = b;    //B


            AnimusLogin[0x8D] = (byte)Enum_LightingMode.Flashing;
            AnimusLogin[0x8E] = r;    //R
            AnimusLogin[0x8F] = g;    //G
            AnimusLogin[0x90] = b;    //B


            AnimusLogin[0xB] = (byte)Enum_LightingMode.Flashing;
            AnimusLogin[0xC] = r;    //R
            AnimusLogin[0xD] = g;    //G
            AnimusLogin[0xE] = b;    //B

            AnimusLogin[0x15] = (byte)Enum_LightingMode.Flashing;
            AnimusLogin[0x16] = r;    //R
            AnimusLogin[0x17] = g;    //G
            AnimusLogin[0x18] = b;    //B
            return Set_AllBoard(AnimusLogin);
        }
        /// <summary>
        /// 使用預設 Lighting 全部呼吸
        /// </summary>
        public bool Set_AnimusLogin(byte r = 255, byte g = 128, byte b = 0)
        {
            // Writes the same four blocks as Set_AllFlashing, but with the Breathing code. Called
            // with no arguments it uses 255, 128, 0.
            AnimusLogin[0x29] = (byte)Enum_LightingMode.Breathing;
            AnimusLogin[0x2A] = r;    //R 255
            AnimusLogin[0x2B] = g;    //G 128
            AnimusLogin[0x2C] = b;    //B 0


            AnimusLogin[0x8D] = (byte)Enum_LightingMode.Breathing;
            AnimusLogin[0x8E] = r;    //R 255
            AnimusLogin[0x8F] = g;    //G 128
            AnimusLogin[0x90] = b;    //B 0


            AnimusLogin[0xB] = (byte)Enum_LightingMode.Breathing;
            AnimusLogin[0xC] = r;    //R 255
            AnimusLogin[0xD] = g;    //G 128
            AnimusLogin[0xE] = b;    //B 0

            AnimusLogin[0x15] = (byte)Enum_LightingMode.Breathing;
            AnimusLogin[0x16] = r;    //R 255
            AnimusLogin[0x17] = g;    //G 128
            AnimusLogin[0x18] = b;    //B 0
            return Set_AllBoard(AnimusLogin);
        }
        /// <summary>
        /// 使用預設 Lighting 火燃燒
        /// </summary>
        public bool Set_Burn()
        {
            // Sends the static Burn table unchanged.
            return Set_AllBoard(Burn);
        }
        /// <summary>
        /// 使用預設 Lighting 毒
        /// </summary>
        public bool Set_Poison()
        {
            // Sends the static Poison table unchanged.
            return Set_AllBoard(Poison);
        }
        public bool Set_Sailing()
        {
            // Sends the static Sailing table unchanged.
            return Set_AllBoard(Sailing);
        }
        /// <summary>
        /// 使用彩虹波浪
        /// </summary>
        public bool Set_RainbowWave()
        {
            // Changes only the four mode bytes. The colour bytes keep whatever Set_AllFlashing or
            // Set_AnimusLogin last wrote, or the table's initial values if neither has run.
            AnimusLogin[0x29] = (byte)Enum_LightingMode.RainbowWave;
            AnimusLogin[0x8D] = (byte)Enum_LightingMode.RainbowWave;
            AnimusLogin[0xB] = (byte)Enum_LightingMode.RainbowWave;
            AnimusLogin[0x15] = (byte)Enum_LightingMode.RainbowWave;
            return Set_AllBoard(AnimusLogin);
        }

        #region Data

        /// <summary>
        /// Static, so every instance shares it, and three presets modify it in place, which makes
        /// what it sends depend on earlier calls. All four tables are 162 bytes long (sixteen rows
        /// of ten plus two) and begin with 0x52.
        /// </summary>
        private static byte[] AnimusLogin = new byte[]
            {
            0x52, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //0
            0x00, 0x02, 0xFF, 0x40, 0x00, 0x28, 0x00, 0x00, 0x00, 0x80, //10
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x83, //20
            0x14, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //30
            0x00, 0x02, 0xFF, 0x40, 0x00, 0xA8, 0xFF, 0x00, 0x00, 0x81, //40
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //50
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //60
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //70
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //80
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //90
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //100
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //110
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //120
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //130
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //140
            0x00, 0x00, 0xFF, 0x40, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //150
            0x00, 0x00, //160
            };

        private static byte[] Burn = new byte[] 
            {
            0x52, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //0
            0x00, 0x02, 0xFF, 0x00, 0x00, 0x28, 0x00, 0x00, 0x00, 0x80, //10
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x83, //20
            0x14, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //30
            0x00, 0x02, 0xFF, 0x00, 0x00, 0xA8, 0xFF, 0x00, 0x00, 0x81, //40
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //50
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //60
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //70
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //80
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //90
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //100
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //110
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //120
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //130
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //140
            0x00, 0x00, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //150
            0x00, 0x00, //160
            };

        private static byte[] Poison = new byte[] 
            {
                0x52, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //0
                0x00, 0x02, 0x00, 0xFF, 0x00, 0x28, 0x00, 0x00, 0x00, 0x80, //10
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x83, //20
                0x14, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //30
                0x00, 0x02, 0x00, 0xFF, 0x00, 0xA8, 0xFF, 0x00, 0x00, 0x81, //40
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //50
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //60
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //70
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //80
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //90
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //100
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //110
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //120
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //130
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //140
                0x00, 0x00, 0x00, 0xFF, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, //150
                0x00, 0x00, //160
            };

        private static byte[] Sailing = new byte[] 
            {
                0x52, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //0
                0x00, 0x02, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0x00, 0x00, 0x80, //10
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x83, //20
                0x14, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //30
                0x00, 0x02, 0xFF, 0xFF, 0xFF, 0xA8, 0xFF, 0x00, 0x00, 0x81, //40
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //50
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //60
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //70
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //80
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //90
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //100
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //110
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //120
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //130
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //140
                0x00, 0x00, 0xFF, 0xFF, 0xFF, 0x28, 0x00, 0xFF, 0x00, 0x80, //150
                0x00, 0x00, //160
            };
        #endregion Data
    }
}
