/*
 * Drives a USB HID board controller through HID_Basic, addressed by vendor ID VID_PELRAVEL and a
 * product ID from SupportList. Init opens the handle that every later call uses, and CloseDevice
 * releases it. Short commands go out as 64-byte output reports, and some are followed by a 64-byte
 * input read after a brief sleep. They cover firmware versions and checksums, voltage and
 * temperature readings, volume, a global LED switch and the OLED methods. Lighting lives in the
 * 185-byte FeatureData buffer: Get_CurrentLedSetting fills it from the device, the Set_*Setting
 * helpers edit fields in it by area offset and bit position, and Set_SendLedSetting or
 * Set_ReturnToDefault send it back whole. Results come back as a bool built from HID_Basic return
 * codes, where 1 means success.
 */
using System;
using System.Collections.Generic;
using MsiHid;
using System.Runtime.InteropServices;
using System.Text;

namespace MysticLight_AllDevice.Device.MB_Z390
{
	public class PELRAVEL_7B10Led
	{
        // HID device VID PID
        public const int VID_PELRAVEL = 0x1462;
        public const int PID_7B10 = 0x7B10;
        // In Bootloader mode
        public const int VID_7B10_Boot = 0x0416;
        public const int PID_7B10_Boot = 0x3F00;

        // Feature Report 은 홀수이다.
        public const int MaxDataLength = 185;
        // Output Report 와 Input Report 의 크기는 64 byte 이다.
        public const int OLEDDataLength = 64;
        
        /// <summary>
        /// Native handle from HID_Basic.openMyDevice_Read; IntPtr.Zero means nothing is open. Each
        /// read or write method passes it straight to HID_Basic without checking it, so Init must
        /// succeed before any of them is called.
        /// </summary>
        private IntPtr device = IntPtr.Zero;
        /// <summary>
        /// Product ID used when opening. Init replaces it only when the requested pid is listed in
        /// SupportList, and it does so before trying to open, so it holds the requested value even
        /// if the open then fails.
        /// </summary>
        public ushort PID = PID_7B10;

        /// <summary>
        /// Checks presence without opening. A pid missing from SupportList returns false with no
        /// probe; otherwise HID_Basic.IsDeviceConnect is asked about VID_PELRAVEL plus that pid,
        /// and only a result of 1 counts as connected.
        /// </summary>
        public static bool IsDeviceConnect(ushort pid)
        {
            int connected = 0;

            foreach (int pidValue in Enum.GetValues(typeof(SupportList)))
            {
                if ((ushort)pidValue == pid)
                {
                    connected = (HID_Basic.IsDeviceConnect(VID_PELRAVEL, pid, 0, 0));
                    break;
                }
            }

            if(connected == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the device for the given pid and keeps the handle in device. Returns false for a
        /// pid not in SupportList, leaving PID unchanged, or when the open yields IntPtr.Zero.
        /// </summary>
        public bool Init(ushort pid)
        {
            foreach (int pidValue in Enum.GetValues(typeof(SupportList)))
            {
                if ((ushort)pidValue == pid)
                {
                    PID = pid;
                    device = HID_Basic.openMyDevice_Read(VID_PELRAVEL, PID, 0, 0, 1);

                    if (device != IntPtr.Zero)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The handle is reset to IntPtr.Zero only when HID_Basic.CloseDevice returns 1, so after a
        /// failed close the old handle stays in device.
        /// </summary>
        public bool CloseDevice()
        {
            int ret = HID_Basic.CloseDevice(device);
            if (ret == 1)
            {
                device = IntPtr.Zero;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends command 0xB0 in a report padded with 0xCC, waits 10 ms, reads the reply and splits
        /// its byte 2 into nibbles: 0x23 gives highVersion 2 and lowVersion 3. The outputs are
        /// assigned even when the write or read failed, so check the return value before using
        /// them.
        /// </summary>
        public bool Get_FwVersion_APROM(ref byte highVersion, ref byte lowVersion)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            for (int i = 0; i < outputData.Length; i++)
            {
                outputData[i] = 0xCC;
            }

            outputData[0] = 0x01;
            outputData[1] = 0xB0;

            // Each HID_Basic result is ANDed into ret, so a 0 from either the write or the read
            // makes the method return false.
            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(10);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            highVersion = (byte)(inputData[2] >> 4);
            lowVersion = (byte)(inputData[2] & 0x0F);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Same exchange as Get_FwVersion_APROM, but with command 0xB6 and a 1 ms wait instead of
        /// 10 ms. Byte 2 of the reply is split into high and low nibbles the same way.
        /// </summary>
        public bool Get_FwVersion_LDROM(ref byte highVersion, ref byte lowVersion)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            for (int i = 0; i < outputData.Length; i++)
            {
                outputData[i] = 0xCC;
            }

            outputData[0] = 0x01;
            outputData[1] = 0xB6;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            highVersion = (byte)(inputData[2] >> 4);
            lowVersion = (byte)(inputData[2] & 0x0F);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends command 0xB4 and returns reply bytes 8 and 9 unchanged as the high and low
        /// checksum bytes. As with the version calls, the outputs are set whether or not the
        /// exchange succeeded.
        /// </summary>
        public bool Get_FwCheckSum_APROM(ref byte highCheckSum, ref byte lowCheckSum)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            for (int i = 0; i < outputData.Length; i++)
            {
                outputData[i] = 0xCC;
            }

            outputData[0] = 0x01;
            outputData[1] = 0xB4;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            highCheckSum = inputData[8];
            lowCheckSum = inputData[9];

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Same exchange and reply layout as Get_FwCheckSum_APROM, using command 0xB8.
        /// </summary>
        public bool Get_FwCheckSum_LDROM(ref byte highCheckSum, ref byte lowCheckSum)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            for (int i = 0; i < outputData.Length; i++)
            {
                outputData[i] = 0xCC;
            }

            outputData[0] = 0x01;
            outputData[1] = 0xB8;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            highCheckSum = inputData[8];
            lowCheckSum = inputData[9];

            if (ret == 1) return true;

            return false;
        }


        // data[0] : 5V Standby, data[1] : 3.3V Standby, data[2~4] : 5V, data[5~7] : 3.3V,
        // data[8~10] : VCORE, data[11~13] : VIN4
        public bool Get_Voltage(ref byte[] data)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            // data must hold at least 14 bytes; a shorter array returns false before anything is
            // sent.
            if(data.Length < 14)
            {
                return false;
            }

            // Unlike the 0x01 commands, this report is not padded with 0xCC: only bytes 0, 1, 9
            // and 10 are set and the rest stay 0. Byte 10 is the only byte that differs from
            // Get_Temperature (0xFE here, 0xFC there).
            outputData[0] = 0xFA;
            outputData[1] = 0xA0;
            outputData[9] = 0x01;
            outputData[10] = 0xFE;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            // Reply bytes 9 through 22 are copied to data[0..13]; any further bytes of a longer
            // caller array are left untouched.
            for (int i = 0; i < 14; i++)
            {
                data[i] = inputData[9 + i];
            }

            if (ret == 1) return true;

            return false;
        }

        // data[0~2] : PECI DTS Temp, data[3~5] : PECI relative Temp, data[8~10] : PCIe 16x,
        // data[11~13] : PCIe M.2
        public bool Get_Temperature(ref byte[] data)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            // Same 14-byte minimum as Get_Voltage. The exchange differs only in byte 10 (0xFC),
            // and reply bytes 9 to 22 land in data[0..13] the same way.
            if (data.Length < 14)
            {
                return false;
            }

            outputData[0] = 0xFA;
            outputData[1] = 0xA0;
            outputData[9] = 0x01;
            outputData[10] = 0xFC;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            for (int i = 0; i < 14; i++)
            {
                data[i] = inputData[9 + i];
            }

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends command 0xD0 in a 0xCC-padded report and reads nothing back, so true only reflects
        /// the result of the write.
        /// </summary>
        public bool Set_ResetMCU()
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];

            for (int i = 0; i < outputData.Length; i++)
            {
                outputData[i] = 0xCC;
            }

            outputData[0] = 0x01;
            outputData[1] = 0xD0;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Writes command 0xBB with byte 6 set to 1 for on or 0 for off. The reply is read but its
        /// content is not examined, so success depends only on the two HID_Basic results.
        /// </summary>
        public bool Set_LEDGlobal(bool OnOff)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            outputData[0] = 0x01;
            outputData[1] = 0xBB;
            if (OnOff)
            {
                outputData[6] = 0x01;
            }
            else
            {
                outputData[6] = 0x00;
            }
            
            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends command 0xBA and reports on only when reply byte 6 is exactly 1; any other value,
        /// such as 2 or 0xFF, gives false. OnOff is assigned even if the exchange failed.
        /// </summary>
        public bool Get_LEDGlobal(ref bool OnOff)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];
            byte[] inputData = new byte[OLEDDataLength];

            outputData[0] = 0x01;
            outputData[1] = 0xBA;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
            System.Threading.Thread.Sleep(1);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, (ulong)inputData.Length);

            if (inputData[6] == 1)
            {
                OnOff = true;
            }
            else
            {
                OnOff = false;
            }

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Overwrites every byte of FeatureData with DefaultFeatureData, discarding edits made
        /// through the setters. It then sets the save flag at index 184 and sends the whole buffer
        /// with Set_AllBoard.
        /// </summary>
        public bool Set_ReturnToDefault()
        {
            Array.Copy(DefaultFeatureData, 0, FeatureData, 0, MaxDataLength);
            FeatureData[184] = 0x01;
            return Set_AllBoard(FeatureData);
        }

        // Index가 9개라 대상이 되는 LED 중 1개만 고려함.
        // 별도 처리를 해줘야지만 대상이 되는 LED 전부에 입력이 들어간다.
        public void Set_CycleNum(byte StripeType, byte CycleNum)
        {
            // StripeType is an Enum_CycleNum selector, not an offset. Each case writes CycleNum to
            // the byte ten past its area start: JRAINBOW1 0x1F + 10 = 0x29, JRAINBOW2 0x34 and
            // JCORSAIR 0x3F. Any other StripeType changes nothing. Only the buffer is edited;
            // nothing is sent until Set_SendLedSetting.
            switch (StripeType)
            {
                case (byte)Enum_CycleNum.JRAINBOW1:
                    FeatureData[(int)Enum_LEDArea.JRAINBOW1 + 10] = CycleNum;
                    break;
                case (byte)Enum_CycleNum.JRAINBOW2:
                    FeatureData[(int)Enum_LEDArea.JRAINBOW2 + 10] = CycleNum;
                    break;
                case (byte)Enum_CycleNum.JCORSAIR_Stripe:
                    FeatureData[(int)Enum_LEDArea.JCORSAIR + 10] = CycleNum;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Packs device settings into FeatureData without sending. Byte 0x3D is JCORSAIR (0x35) +
        /// 8, whose bit 7 holds that area's ColorSelection, so bit 7 is kept while bits 0 to 6 are
        /// rebuilt. Likewise 0x48 is JCORSAIR_OuterLL120 + 8, so only its bit 0 is touched. No
        /// value is range-checked: StripeOrFan must be 0 or 1 and FanType 0 to 7, or they spill
        /// into neighbouring bits.
        /// </summary>
        public void Set_DeviceSetting(byte StripeOrFan, byte FanType, byte CorsairDeviceQuantity, byte LL120OuterIndividual)
        {
            byte temp = 0;

            byte value1 = StripeOrFan;
            byte value2 = FanType;
            byte value3 = CorsairDeviceQuantity;
            byte value4 = LL120OuterIndividual;

            // Bit0 : StripeOrFan, Bit[1~3] : FanType
            temp = (byte)((FeatureData[0x3D] & 0x80) | (value2 << 1) | value1);
            // Example: with bit 7 already set, FanType LL (2) and StripeOrFan Fan (1), 0x80 | 0x04
            // | 0x01 gives 0x85. Byte 0x3E is then replaced whole: a quantity of 3 becomes 0x0C
            // with bits 0 and 1 cleared, and quantities above 63 lose their top bits in the byte
            // cast.
            FeatureData[0x3D] = temp;

            // Bit[2~7] : CorsairDeviceQuantity
            FeatureData[0x3E] = (byte)(value3 << 2);

            // Bit0 : LL120OuterIndividual
            SetBitValue(ref FeatureData[0x48], 0, value4);
        }

        /// <summary>
        /// Only edits FeatureData. Each flag goes to a single bit through SetBitValue so that
        /// neighbouring bits survive. Byte 0x52 is OnboardLED (0x4A) + 8, whose bit 7 is
        /// OnboardLED's ColorSelection. Byte 0x4E is OnboardLED + 4, whose lower bits hold its
        /// speed and brightness. Get_BoardSyncSetting reads the same positions back.
        /// </summary>
        public void Set_BoardSyncSetting(bool OnboardSync, bool CombineJRGB, bool CombineJPIPE1, bool CombineJPIPE2, bool CombineJRAINBOW1, bool CombineJRAINBOW2, bool CombineJCORSAIR)
        {
            byte Mode_OnboardSync = OnboardSync ? (byte)1 : (byte)0;
            byte Mode_CombineJRGB = CombineJRGB ? (byte)1 : (byte)0;
            byte Mode_CombineJPIPE1 = CombineJPIPE1 ? (byte)1 : (byte)0;
            byte Mode_CombineJPIPE2 = CombineJPIPE2 ? (byte)1 : (byte)0;
            byte Mode_CombineJRAINBOW1 = CombineJRAINBOW1 ? (byte)1 : (byte)0;
            byte Mode_CombineJRAINBOW2 = CombineJRAINBOW2 ? (byte)1 : (byte)0;
            byte Mode_CombineJCORSAIR = CombineJCORSAIR ? (byte)1 : (byte)0;

            // Bit0 : Enum_OnboardSync.
            SetBitValue(ref FeatureData[0x52], 0, Mode_OnboardSync);

            // Bit7 : Enum_CombineJRGB
            SetBitValue(ref FeatureData[0x4E], 7, Mode_CombineJRGB);

            // Bit4 : Enum_CombineJPIPE1
            SetBitValue(ref FeatureData[0x52], 4, Mode_CombineJPIPE1);
            // Bit5 : Enum_CombineJPIPE2
            SetBitValue(ref FeatureData[0x52], 5, Mode_CombineJPIPE2);

            // Bit1 : Enum_CombineJRAINBOW1
            SetBitValue(ref FeatureData[0x52], 1, Mode_CombineJRAINBOW1);
            // Bit2 : Enum_CombineJRAINBOW2
            SetBitValue(ref FeatureData[0x52], 2, Mode_CombineJRAINBOW2);
            // Bit3 : Enum_CombineJCORSAIR
            SetBitValue(ref FeatureData[0x52], 3, Mode_CombineJCORSAIR);
        }

        /// <summary>
        /// Writes one area's style into FeatureData. LEDArea is the area's start offset, an
        /// Enum_LEDArea value. The mode goes to offset+0, speed and brightness to offset+4, and
        /// ColorSelection to bit 7 of offset+8. Values above the top enum member are clamped to it,
        /// so Speed 5 becomes High (2). LEDArea is only capped, not checked against the enum, so
        /// any offset up to 0xAE is accepted.
        /// </summary>
        public void Set_StyleSetting(byte LEDArea, byte LightingMode, byte Speed, byte Brightness, byte ColorSelection)
        {
            byte temp = 0;

            byte value1 = LEDArea;
            byte value2 = LightingMode;
            byte value3 = Speed;
            byte value4 = Brightness;
            byte value5 = ColorSelection;

            // Capping at 0xAE keeps the highest write, offset+8, at 0xB6 (182), inside the
            // 185-byte buffer.
            if(value1 > (byte)Enum_LEDArea.OnBoardLED10)
            {
                value1 = (byte)Enum_LEDArea.OnBoardLED10;
            }

            if (LightingMode > (byte)Enum_LightingMode.Stack)
            {
                value2 = (byte)Enum_LightingMode.Stack;
            }

            if (Speed > (byte)Enum_Speed.High)
            {
                value3 = (byte)Enum_Speed.High;
            }

            if (Brightness > (byte)Enum_Brightness.Level_100)
            {
                value4 = (byte)Enum_Brightness.Level_100;
            }

            if (ColorSelection > (byte)Enum_ColorSelection.UserDefined)
            {
                value5 = (byte)Enum_ColorSelection.UserDefined;
            }

            // Bit[0~7] : LightingMode
            FeatureData[value1] = value2;

            // Bit[2~7] : Brightness, Bit[0~1] : Speed
            temp = (byte)((FeatureData[value1 + 4] & 0x80) | (value4 << 2) | (value3));
            // Bit 7 of offset+4 is kept because for OnboardLED that byte is 0x4E, which carries
            // the CombineJRGB flag. Example: Brightness Level_100 (10) and Speed Medium (1) with
            // bit 7 clear give (10 << 2) | 1 = 0x29.
            FeatureData[value1 + 4] = temp;

            // Bit7 : ColorSelection
            SetBitValue(ref FeatureData[value1 + 8], 7, value5);
        }

        /// <summary>
        /// Writes Color1 to offset+1..+3 and Color2 to offset+5..+7, skipping offset+4, which holds
        /// speed and brightness. LEDArea is capped at 0xAE as in Set_StyleSetting, so offset+7
        /// stays in range. Nothing is sent.
        /// </summary>
        public void Set_ColorSetting(byte LEDArea, byte Color1_R, byte Color1_G, byte Color1_B, byte Color2_R, byte Color2_G, byte Color2_B)
        {
            byte value1 = LEDArea;
            byte value2 = Color1_R;
            byte value3 = Color1_G;
            byte value4 = Color1_B;
            byte value5 = Color2_R;
            byte value6 = Color2_G;
            byte value7 = Color2_B;

            if (value1 > (byte)Enum_LEDArea.OnBoardLED10)
            {
                value1 = (byte)Enum_LEDArea.OnBoardLED10;
            }

            if (Color1_R > 255)
            {
                value2 = 255;
            }
            if (Color1_G > 255)
            {
                value3 = 255;
            }
            if (Color1_B > 255)
            {
                value4 = 255;
            }

            if (Color2_R > 255)
            {
                value5 = 255;
            }
            if (Color2_G > 255)
            {
                value6 = 255;
            }
            if (Color2_B > 255)
            {
                value7 = 255;
            }

            FeatureData[value1 + 1] = value2;
            FeatureData[value1 + 2] = value3;
            FeatureData[value1 + 3] = value4;
            FeatureData[value1 + 5] = value5;
            FeatureData[value1 + 6] = value6;
            FeatureData[value1 + 7] = value7;
        }

        /// <summary>
        /// Index 184 is the last byte of the 185-byte buffer and carries the save flag.
        /// Set_AllBoard sends the whole FeatureData, including fields not edited since the last
        /// read.
        /// </summary>
        public bool Set_SendLedSetting(bool Save)
        {
            if (Save) FeatureData[184] = 1;    // Save
            else FeatureData[184] = 0;    // not Save
            return Set_AllBoard(FeatureData);
        }

        /// <summary>
        /// Decodes the fields written by Set_DeviceSetting and Set_CycleNum from FeatureData
        /// without any device I/O, so call Get_CurrentLedSetting first to see the device's values.
        /// The three LEDNum outputs are the bytes at area start + 10 (0x29, 0x34, 0x3F).
        /// </summary>
        public void Get_DeviceSetting(ref byte StripeOrFan, ref byte FanType, ref byte CorsairDeviceQuantity, ref byte LL120OuterIndividual
                                          , ref byte LEDNum_JRAINBOW1, ref byte LEDNum_JRAINBOW2, ref byte LEDNum_JCORSAIR)
        {
            // Bit0 : StripeOrFan
            StripeOrFan = (byte)(FeatureData[0x3D] & 0x01);
            // Bit[1~3] : FanType
            FanType = (byte)((FeatureData[0x3D] & 0x0E) >> 1);
            // Bit[2~7] : CorsairDeviceQuantity
            CorsairDeviceQuantity = (byte)((FeatureData[0x3E] & 0xFC) >> 2);
            // Bit0 : LL120OuterIndividual
            LL120OuterIndividual = (byte)(FeatureData[0x48] & 0x01);

            LEDNum_JRAINBOW1 = FeatureData[(int)Enum_LEDArea.JRAINBOW1 + 10];
            LEDNum_JRAINBOW2 = FeatureData[(int)Enum_LEDArea.JRAINBOW2 + 10];
            LEDNum_JCORSAIR = FeatureData[(int)Enum_LEDArea.JCORSAIR + 10];
        }

        /// <summary>
        /// Reads the seven flags back from the bit positions Set_BoardSyncSetting writes. It uses
        /// FeatureData only; no report is exchanged.
        /// </summary>
        public void Get_BoardSyncSetting(ref bool OnboardSync, ref bool CombineJRGB, ref bool CombineJPIPE1, ref bool CombineJPIPE2
                                            , ref bool CombineJRAINBOW1, ref bool CombineJRAINBOW2, ref bool CombineJCORSAIR)
        {
            // Bit0 : Enum_OnboardSync
            OnboardSync = (FeatureData[0x52] & 0x01) == 0x01 ? true : false;
            // Bit7 : Enum_CombineJRGB
            CombineJRGB = ((FeatureData[0x4E] & 0x80) >> 7) == 0x01 ? true : false;
            // Bit4 : Enum_CombineJPIPE1
            CombineJPIPE1 = ((FeatureData[0x52] >> 4) & 0x01) == 0x01 ? true : false;
            // Bit5 : Enum_CombineJPIPE2
            CombineJPIPE2 = ((FeatureData[0x52] >> 5) & 0x01) == 0x01 ? true : false;
            // Bit1 : Enum_CombineJRAINBOW1
            CombineJRAINBOW1 = ((FeatureData[0x52] >> 1) & 0x01) == 0x01 ? true : false;
            // Bit2 : Enum_CombineJRAINBOW2
            CombineJRAINBOW2 = ((FeatureData[0x52] >> 2) & 0x01) == 0x01 ? true : false;
            // Bit3 : Enum_CombineJCORSAIR
            CombineJCORSAIR = ((FeatureData[0x52] >> 3) & 0x01) == 0x01 ? true : false;
        }

        /// <summary>
        /// Reverses Set_StyleSetting for the area starting at LEDArea, reading FeatureData only.
        /// LEDArea is not capped here, so it must be an Enum_LEDArea value for offset+8 to stay
        /// within the buffer. Example: 0x29 at offset+4 gives Speed 1 and Brightness 10.
        /// </summary>
        public void Get_StyleSetting(byte LEDArea, ref byte LightingMode, ref byte Speed, ref byte Brightness, ref byte ColorSelection)
        {
            // Bit[0~7] : LightingMode
            LightingMode = FeatureData[LEDArea];
            // Bit[0~1] : Speed
            Speed = (byte)(FeatureData[LEDArea + 4] & 0x03);
            // Bit[2~7] : Brightness
            Brightness = (byte)(FeatureData[LEDArea + 4] >> 2 & 0x1F);
            // Bit7 : ColorSelection
            ColorSelection = (byte)((FeatureData[LEDArea + 8] & 0x80) >> 7);
        }

        /// <summary>
        /// Reads the two RGB triples from offset+1..+3 and offset+5..+7 of FeatureData. As in
        /// Get_StyleSetting, LEDArea is used as given and must be a valid area start.
        /// </summary>
        public void Get_ColorSetting(byte LEDArea, ref byte Color1_R, ref byte Color1_G, ref byte Color1_B
                                                            , ref byte Color2_R, ref byte Color2_G, ref byte Color2_B)
        {
            Color1_R = FeatureData[LEDArea + 1];
            Color1_G = FeatureData[LEDArea + 2];
            Color1_B = FeatureData[LEDArea + 3];

            Color2_R = FeatureData[LEDArea + 5];
            Color2_G = FeatureData[LEDArea + 6];
            Color2_B = FeatureData[LEDArea + 7];
        }

        /// <summary>
        /// Fills FeatureData from the device with a 185-byte feature report read, replacing every
        /// local edit. The order is therefore read first, then edit with the setters, then send;
        /// setter calls made before this read are lost.
        /// </summary>
        public bool Get_CurrentLedSetting()
        {
            int ret = HID_Basic.GetFeature(device, FeatureData, MaxDataLength);

            // After the read, byte 0x3E (index 62) is lowered by 4, and this runs whether or not
            // the read succeeded. Get_DeviceSetting takes CorsairDeviceQuantity from bits 2 to 7
            // of this byte, so subtracting 4 lowers that quantity by one: 0x0C (3) becomes 0x08
            // (2).
            FeatureData[62] = (byte)(FeatureData[0x3E] - 4);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends a caller-supplied buffer as one 185-byte feature report. It returns false without
        /// sending when the array is shorter than 185 bytes or its first byte is not 0x52.
        /// FeatureData's byte 0 must therefore keep that value for Set_SendLedSetting to work.
        /// </summary>
        public bool Set_AllBoard(byte[] data)
        {
            if (data.Length < MaxDataLength)
            {
                return false;
            }
            else if(data[0] != 0x52 || data.Length < MaxDataLength)
            {
                return false;
            }

            int ret = HID_Basic.SetFeature(device, data, MaxDataLength);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Reads a 185-byte feature report into the caller's array. The same checks as Set_AllBoard
        /// run first, so the caller must size the array to at least 185 bytes and set data[0] to
        /// 0x52 before calling.
        /// </summary>
        public bool Get_AllBoard(byte[] data)
        {
            if (data.Length < MaxDataLength)
            {
                return false;
            }
            else if (data[0] != 0x52 || data.Length < MaxDataLength)
            {
                return false;
            }

            int ret = HID_Basic.GetFeature(device, data, (ulong)MaxDataLength);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends command 0xC0 with main, left and right in bytes 3 to 5, each capped at 100, so 150
        /// is sent as 100. Byte 2 keeps the 0xCC padding, and no reply is read.
        /// </summary>
        public bool Set_Volume(byte main, byte left, byte right)
        {
            int ret = 1; // 1 is Success, 0 is Fail
            byte[] outputData = new byte[OLEDDataLength];

            for (int i = 0; i < outputData.Length; i++)
            {
                outputData[i] = 0xCC;
            }

            byte upr_main = main;
            byte upr_left = left;
            byte upr_right = right;

            if (upr_main > 100)
            {
                upr_main = 100;
            }

            if (upr_left > 100)
            {
                upr_left = 100;
            }
            if (upr_right > 100)
            {
                upr_right = 100;
            }

            outputData[0] = 0x01;
            outputData[1] = 0xC0;
            outputData[3] = upr_main;
            outputData[4] = upr_left;
            outputData[5] = upr_right;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);

            if (ret == 1) return true;

            return false;
        }

        public bool Set_OLED_CPU_Message(string Message)
		{
			// At most 60 characters fit, in bytes 2 to 61 of the 64-byte report. Longer text
			// returns false and nothing is sent; unused trailing bytes stay 0.
			if (Message.Length > 60)
			{
                return false;
			}

			int ret;
			byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x90;

			Encoding.ASCII.GetBytes(Message);
			// Encoding.ASCII encodes characters outside ASCII as '?'. Message.Length bytes are
			// copied starting at byte 2, right after the 0xD0 report byte and the 0x90 command.
			Array.Copy(Encoding.ASCII.GetBytes(Message), 0, outputData, 2, Message.Length);

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Same layout and 60-character limit as Set_OLED_CPU_Message, using command 0x91.
        /// </summary>
        public bool Set_OLED_Memory_Message(string Message)
        {
            if (Message.Length > 60)
            {
                return false;
            }

            int ret;
            byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x91;

            Encoding.ASCII.GetBytes(Message);
            Array.Copy(Encoding.ASCII.GetBytes(Message), 0, outputData, 2, Message.Length);

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Same layout and 60-character limit as Set_OLED_CPU_Message, using command 0x92.
        /// </summary>
        public bool Set_OLED_VGA_Message(string Message)
        {
            if (Message.Length > 60)
            {
                return false;
            }

            int ret;
            byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x92;

            Encoding.ASCII.GetBytes(Message);
            Array.Copy(Encoding.ASCII.GetBytes(Message), 0, outputData, 2, Message.Length);

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends command 0x71 with one flag byte per display item: the item whose
        /// Enum_OLED_HWMonitorOffset value is i sets byte i + 2 to 1. So CPUFAN (0) uses byte 2,
        /// DEMOMode (26) byte 28 and DeleteProfile (29) byte 31, and bytes 29 and 30 are never set.
        /// showArea needs at least Enum_Maximum (30) entries, or false is returned without sending.
        /// </summary>
        public bool Set_OLED_ShowHWMonitor(bool[] showArea)
        {
            if (showArea.Length < (int)Enum_OLED_HWMonitorOffset.Enum_Maximum)
            {
                return false;
            }

            int ret;
            byte[] outputData = new byte[OLEDDataLength];

            outputData[0] = 0xD0;
            outputData[1] = 0x71;

            // 7B10 기준 오프셋.
            // 해당 값 순서대로 표시항목이 Visible되기 때문에 순서는 중요하다.

            if (showArea[(int)Enum_OLED_HWMonitorOffset.CPUFAN] == true)
            {
                outputData[2] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.PUMPFAN] == true)
            {
                outputData[3] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN1] == true)
            {
                outputData[4] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN2] == true)
            {
                outputData[5] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN3] == true)
            {
                outputData[6] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN4] == true)
            {
                outputData[7] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN5] == true)
            {
                outputData[8] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN6] == true)
            {
                outputData[9] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN7] == true)
            {
                outputData[10] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYSFAN8] == true)
            {
                outputData[11] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.CPU1] == true)
            {
                outputData[12] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.CPU2] == true)
            {
                outputData[13] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SYS] == true)
            {
                outputData[14] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.MOS] == true)
            {
                outputData[15] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.PCH] == true)
            {
                outputData[16] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.PCIE_1] == true)
            {
                outputData[17] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.PCIE_4] == true)
            {
                outputData[18] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.M2] == true)
            {
                outputData[19] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.Sensors1] == true)
            {
                outputData[20] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.Sensors2] == true)
            {
                outputData[21] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.CPU] == true)
            {
                outputData[22] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.DDR] == true)
            {
                outputData[23] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.PELRAVELLogo] == true)
            {
                outputData[24] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.GIF] == true)
            {
                outputData[25] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.SystemMessage] == true)
            {
                outputData[26] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.GAMEBOOT] == true)
            {
                outputData[27] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.DEMOMode] == true)
            {
                outputData[28] = 0x01;
            }

            if (showArea[(int)Enum_OLED_HWMonitorOffset.DeleteProfile] == true)
            {
                outputData[31] = 0x01;
            }

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        // 0x00 : None, 0x01 : Disable, 0x02 : LOVE, 0x03 : Black
        // 0x04 : Tattoo, 0x05 : Kill, 0x06 : Duck, 0x07 : Custom1
        // 0x08 : Custom2, 0x09 : Custom3, 0x0A : Custom4, 0x0B : Custom5
        // 0x0C : Custom6, 0x0D : Custom7, 0x0E : Custom8, 0x0F : Custom9
        // 0x10 : Custom10
        public bool Set_OLED_ShowGAMEBOOT(byte Selection, string Message)
		{
            // Text is limited to 60 characters because it starts at byte 3, after the selection
            // byte, and must end inside the 64-byte report.
            if (Message.Length > 60)
			{
                return false;
			}

            int ret;
            byte value = Selection;

            // Selections above 0x10 are sent as 0x10, the last value in the table above; nothing
            // below it is checked.
            if(Selection > 0x10)
            {
                value = 0x10;
            }

            byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x73;
            outputData[2] = value;

            Encoding.ASCII.GetBytes(Message);
            // Characters outside ASCII become '?'; Message.Length bytes are copied starting at
            // byte 3.
            Array.Copy(Encoding.ASCII.GetBytes(Message), 0, outputData, 3, Message.Length);

			ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Sends command 0x70 with every later byte 0 and reads no reply.
        /// </summary>
        public bool Set_OLED_ShowProfile()
        {
            int ret;
            byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x70;

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Command 0x72 with no parameters; write only.
        /// </summary>
        public bool Set_OLED_ShowSystemMessage()
        {
            int ret;
            byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x72;

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        /// <summary>
        /// Command 0x77 with byte 2 set to 0xFF; write only.
        /// </summary>
        public bool Set_OLED_ShowDEMOMode()
		{
			int ret;
			byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x77;
            outputData[2] = 0xFF;

			ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }


        /// <summary>
        /// Command 0x7F with no parameters; write only.
        /// </summary>
        public bool Set_OLED_ShowDisable()
        {
            int ret;
            byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0x7F;

            ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }


        /// <summary>
        /// Sends command 0xFA and returns as soon as the write result is known; it neither waits
        /// for the device nor reads a reply.
        /// </summary>
        public bool Set_OLED_StartISPProcess()
		{
			int ret;
			byte[] outputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0xFA;

			ret = HID_Basic.WriteDeviceOutput(device, outputData, 64);

            if (ret == 1) return true;

            return false;
        }

        // APROM에서 통신해서 얻어오는 값은 3, LDROM에서는 1
        // APROM Version Major.Minor : 0.3
        public bool Get_OLED_FwVersion(ref byte version)
		{
            // Sends command 0xF0, waits 10 ms and returns reply byte 2 whole, with no nibble
            // split, unlike the 0x01-report version calls. version is set even when the exchange
            // failed.
            int ret = 1;
			byte[] outputData = new byte[64];
			byte[] inputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0xF0;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, 64);
			System.Threading.Thread.Sleep(10);
			ret &= HID_Basic.ReadDeviceInput(device, inputData, 64);

            version = inputData[2];

            if (ret == 1) return true;

            return false;
        }

		// Length가 60이라 최대 30Sec(500ms/frame) / 10Sec(166ms/frame) / 5Sec(83ms/frame) 까지 재생 가능
        // 12초짜리 gif 파일(0.6MB) : 통신 최소 700ms
        public bool Get_OLED_GIFChecksum(ref byte highCheckSum, ref byte lowCheckSum)
		{
            // Sends command 0xC2 and reads at once, with no sleep in between. The checksum comes
            // back little-endian: byte 2 is the low byte and byte 3 the high byte.
            int ret = 1;
            byte[] outputData = new byte[64];
			byte[] inputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0xC2;

			ret &= HID_Basic.WriteDeviceOutput(device, outputData, 64);

			inputData = new byte[64];
			ret &= HID_Basic.ReadDeviceInput(device, inputData, 64);

			highCheckSum = inputData[3];
			lowCheckSum = inputData[2];

            if (ret == 1) return true;

            return false;
        }

        // ISPProcess 후 디바이스 전체 다시 초기화시간 써야할 때 쓰는 수단
        public bool Get_OLED_M481Checksum(ref byte highCheckSum, ref byte lowCheckSum)
        {
            // Same exchange as Get_OLED_GIFChecksum with command 0xF1: no wait, low byte at reply
            // byte 2 and high byte at byte 3.
            int ret = 1;
            byte[] outputData = new byte[64];
            byte[] inputData = new byte[64];

            outputData[0] = 0xD0;
            outputData[1] = 0xF1;

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, 64);
            ret &= HID_Basic.ReadDeviceInput(device, inputData, 64);

            highCheckSum = inputData[3];
            lowCheckSum = inputData[2];

            if (ret == 1) return true;

            return false;
        }

        // 업데이트 실패 시 false
        public bool Set_OLED_UploadGIF(string fileName)
        {
            // The upload runs in three phases. First a 0xC0 header carries the file length, then
            // 0xC1 data reports of up to 60 bytes each follow, and finally a checksum read is
            // compared with the sum of all file bytes. Any failed write returns false at once.
            int ret = 1;
            int uploadFileLength = 0;
            int uploadFileSum = 0;
            byte[] outputData = new byte[64];
            byte[] gifData = new byte[131072];

            try
            {
                System.IO.FileStream fileStream = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);
                uploadFileLength = Convert.ToInt32(fileStream.Length);
                // Files of 131072 bytes (128 KiB) or more are rejected before anything is sent.
                if (uploadFileLength >= 131072) return false;

                gifData = binaryReader.ReadBytes(Convert.ToInt32(fileStream.Length));

                for (int i = 0; i < gifData.Length; i++)
                {
                    // uploadFileSum is the plain sum of all bytes. With at most 131071 bytes of up
                    // to 255 each, it stays far below int overflow, and only its low 16 bits are
                    // compared later.
                    uploadFileSum += gifData[i];
                }

                binaryReader.Close();
                fileStream.Close();
            }
            catch
            {
                return false;
            }

            // BinaryReader.ReadBytes can return fewer bytes than requested when the stream ends
            // early; such a short read returns false here.
            if(gifData.Length != uploadFileLength)
            {
                return false;
            }

            outputData[0] = 0xD0;
            outputData[1] = 0xC0;

            // The 32-bit length goes into bytes 2 to 5, lowest byte first: 10000 (0x2710) is sent
            // as 0x10, 0x27, 0x00, 0x00.
            outputData[2] = (byte)((uploadFileLength) & 0xFF);
            outputData[3] = (byte)((uploadFileLength >> 8) & 0xFF);
            outputData[4] = (byte)((uploadFileLength >> 16) & 0xFF);
            outputData[5] = (byte)((uploadFileLength >> 24) & 0xFF);

            ret &= HID_Basic.WriteDeviceOutput(device, outputData, 64);
            if (ret != 1) return false;

            // The wait after the header grows with file size as (length / 4096 + 3) * 100 ms in
            // integer division. So 10000 bytes waits (2 + 3) * 100 = 500 ms, and a file under 4096
            // bytes waits 300 ms.
            System.Threading.Thread.Sleep((uploadFileLength / 4096 + 3) * 100);

            int uploadCounter = 0;

            while (uploadCounter < uploadFileLength)
            {
                // The report is cleared on every pass so that a final short chunk is padded with
                // zeros rather than bytes left over from the previous chunk.
                Array.Clear(outputData, 0, outputData.Length);

                int copyLength = (uploadFileLength - uploadCounter);
                // Each chunk fills at most bytes 2 to 61; 10000 bytes go out as 166 full chunks
                // plus one of 40 bytes, which with the 12 ms pause adds about two seconds.
                if (copyLength > 60) copyLength = 60;

                outputData[0] = 0xD0;
                outputData[1] = 0xC1;

                Array.Copy(gifData, uploadCounter, outputData, 2, copyLength);
                uploadCounter += copyLength;

                ret &= HID_Basic.WriteDeviceOutput(device, outputData, (ulong)outputData.Length);
                if (ret != 1) return false;

                System.Threading.Thread.Sleep(12);  // 15 까지는 통과.
            }

            System.Threading.Thread.Sleep(100);

            byte highCheckSum = 0;
            byte lowCheckSum = 0;

            Get_OLED_GIFChecksum(ref highCheckSum, ref lowCheckSum);

            // The device checksum is compared with the low 16 bits of the local byte sum. A sum of
            // 0x12345 must come back as low byte 0x45 and high byte 0x23; the 0x1 above bit 15 is
            // not checked.
            if( lowCheckSum != (uploadFileSum & 0xFF) )
            {
                return false;
            }

            if( highCheckSum != ((uploadFileSum >> 8) & 0xFF) )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes bits into szTemp starting at nPos, which must be 0 to 7 or nothing changes.
        /// nValue 1 sets that bit and 0 clears it. A larger nValue writes its lowest ValueLength
        /// bits from nPos upward, so with the default length 1, a value of 2 clears the bit.
        /// Negative nValue changes nothing. Example: szTemp 0x00, nPos 7, nValue 1 gives 0x80.
        /// </summary>
        private void SetBitValue(ref byte szTemp, int nPos, int nValue, int ValueLength = 1)
        {
            if (nPos < 8 && nPos >= 0)
            {
                // set bit
                if (nValue == 1)
                {
                    szTemp = (byte)(szTemp | (byte)(0x01 << nPos));
                }
                // clear bit
                else if (nValue == 0)
                {
                    szTemp = (byte)(szTemp & (byte)(~(0x01 << nPos)));
                }
                else if (nValue > 1)
                {
                    for (byte i = 0; i < ValueLength; i++)
                    {
                        byte tmp = (byte)(0x01 << i);

                        if ((nValue & tmp) >= 0x1)
                        {
                            szTemp = (byte)(szTemp | (byte)(0x01 << nPos + i));
                        }
                        else if ((nValue & tmp) == 0x0)
                        {
                            szTemp = (byte)(szTemp & (byte)(~(0x01 << nPos + i)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preset: sets all seven sync and combine flags, gives OnboardLED NoAnimation at Level_100
        /// with the given color in both color slots, and sends without saving. The method returns
        /// nothing, so the caller cannot see whether the send succeeded.
        /// </summary>
        public void Set_AllStatic(byte R, byte G, byte B)
        {
            Set_BoardSyncSetting(true, true, true, true, true, true, true);
            Set_StyleSetting((byte)Enum_LEDArea.OnboardLED, (byte)Enum_LightingMode.NoAnimation, (byte)Enum_Speed.Medium,
                (byte)Enum_Brightness.Level_100, (byte)Enum_ColorSelection.UserDefined);
            Set_ColorSetting((byte)Enum_LEDArea.OnboardLED, R, G, B, R, G, B);
            Set_SendLedSetting(false);
        }

        /// <summary>
        /// Same steps as Set_AllStatic, using the Flashing mode.
        /// </summary>
        public void Set_AllFlashing(byte R, byte G, byte B)
        {
            Set_BoardSyncSetting(true, true, true, true, true, true, true);
            Set_StyleSetting((byte)Enum_LEDArea.OnboardLED, (byte)Enum_LightingMode.Flashing, (byte)Enum_Speed.Medium,
                (byte)Enum_Brightness.Level_100, (byte)Enum_ColorSelection.UserDefined);
            Set_ColorSetting((byte)Enum_LEDArea.OnboardLED, R, G, B, R, G, B);
            Set_SendLedSetting(false);
        }

        /// <summary>
        /// Same steps as Set_AllStatic, using the Breathing mode.
        /// </summary>
        public void Set_AllBreathing(byte R, byte G, byte B)
        {
            Set_BoardSyncSetting(true, true, true, true, true, true, true);
            Set_StyleSetting((byte)Enum_LEDArea.OnboardLED, (byte)Enum_LightingMode.Breathing, (byte)Enum_Speed.Medium,
                (byte)Enum_Brightness.Level_100, (byte)Enum_ColorSelection.UserDefined);
            Set_ColorSetting((byte)Enum_LEDArea.OnboardLED, R, G, B, R, G, B);
            Set_SendLedSetting(false);
        }

        /// <summary>
        /// Same steps with RainbowWave; both colors are written as 0 while ColorSelection is still
        /// set to UserDefined.
        /// </summary>
        public void Set_AllRainbowWave()
        {
            Set_BoardSyncSetting(true, true, true, true, true, true, true);
            Set_StyleSetting((byte)Enum_LEDArea.OnboardLED, (byte)Enum_LightingMode.RainbowWave, (byte)Enum_Speed.Medium,
                (byte)Enum_Brightness.Level_100, (byte)Enum_ColorSelection.UserDefined);
            Set_ColorSetting((byte)Enum_LEDArea.OnboardLED, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00);
            Set_SendLedSetting(false);
        }
       
		/// <summary>
		/// Each value is written as the whole byte at an area's start offset; Set_StyleSetting caps
		/// anything above Stack (0x24) at Stack.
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

        /// <summary>
        /// Only these PIDs are probed or opened, all under VID_PELRAVEL.
        /// </summary>
        public enum SupportList
        {
            MS_7B10 = 0x7B10,
            MS_7B93 = 0x7B93,
            MS_7C34 = 0x7C34,
            MS_7C35 = 0x7C35,
            MS_7C36 = 0x7C36,
            MS_7C37 = 0x7C37,
            MS_7C42 = 0x7C42
        }

        /// <summary>
        /// Start offsets of each area's block in FeatureData: mode at +0, colors at +1..+3 and
        /// +5..+7, speed and brightness at +4, and ColorSelection at bit 7 of +8. OnBoardLED10 and
        /// JRGB2 share 0xAE, the highest offset the setters accept.
        /// </summary>
        public enum Enum_LEDArea
        {
            JRGB1 = 0x01,
            JPIPE1 = 0x0B,
            JPIPE2 = 0x15,
            JRAINBOW1 = 0x1F,
            JRAINBOW2 = 0x2A,
            JCORSAIR = 0x35,
            JCORSAIR_OuterLL120 = 0x40,
            OnboardLED = 0x4A,
            OnBoardLED1 = 0x54,
            OnBoardLED2 = 0x5E,
            OnBoardLED3 = 0x68,
            OnBoardLED4 = 0x72,
            OnBoardLED5 = 0x7C,
            OnBoardLED6 = 0x86,
            OnBoardLED7 = 0x90,
            OnBoardLED8 = 0x9A,
            OnBoardLED9 = 0xA4,
            OnBoardLED10 = 0xAE,
            JRGB2 = 0xAE
        }

        /// <summary>
        /// Stored in bit 0 of byte 0x48 by Set_DeviceSetting.
        /// </summary>
        public enum Enum_LL120OuterIndividual
        {
            UnIndividual = 0,
            Individual = 1
        }

        /// <summary>
        /// Stored in bits 1 to 3 of byte 0x3D by Set_DeviceSetting.
        /// </summary>
        public enum Enum_FanType
        {
            SP = 0,
            HD = 1,
            LL = 2
        }

        /// <summary>
        /// Stored in bit 0 of byte 0x3D.
        /// </summary>
        public enum Enum_StripeOrFan
        {
            Stripe = 0,
            Fan = 1
        }

        /// <summary>
        /// Selectors for the switch in Set_CycleNum, not FeatureData offsets.
        /// </summary>
        public enum Enum_CycleNum
        {
            JRAINBOW1 = 0,
            JRAINBOW2 = 1,
            JCORSAIR_Stripe = 2
        }

        /// <summary>
        /// Stored shifted left by 2 in the byte at area start + 4; Level_100 (10) becomes 0x28.
        /// </summary>
        public enum Enum_Brightness
        {
            Off = 0,
            Level_10 = 1,
            Level_20 = 2,
            Level_30 = 3,
            Level_40 = 4,
            Level_50 = 5,
            Level_60 = 6,
            Level_70 = 7,
            Level_80 = 8,
            Level_90 = 9,
            Level_100 = 10
        }

        /// <summary>
        /// Stored in bits 0 and 1 of the byte at area start + 4.
        /// </summary>
        public enum Enum_Speed
        {
            Low = 0,
            Medium = 1,
            High = 2
        }

        /// <summary>
        /// Stored in bit 7 of the byte at area start + 8.
        /// </summary>
        public enum Enum_ColorSelection
        {
            RainbowColor = 0,
            UserDefined = 1
        }

        /// <summary>
        /// Corresponds to bit 7 of byte 0x4E as written by Set_BoardSyncSetting.
        /// </summary>
        public enum Enum_CombineJRGB
        {
            UnCombine = 0,
            Combine = 1
        }

        /// <summary>
        /// Corresponds to bit 0 of byte 0x52 as written by Set_BoardSyncSetting.
        /// </summary>
        public enum Enum_OnboardSync
        {
            UnSync = 0,
            Sync = 1
        }

        // 7B10 Register를 기준으로 화살표 이하가 7B10 기준 표시항목과 일치.
        // 정상적으로 표시 가능한 항목은 메인보드 DLL_Setting Xml에 Visible(On) 되므로
        // 별도 주석해 두지 않아도 됨.
        public enum Enum_OLED_HWMonitorOffset
        {
            /// <summary>
            /// Values index the showArea array of Set_OLED_ShowHWMonitor. No member has value 27 or
            /// 28, and Enum_Maximum (30) is the minimum array length.
            /// </summary>
            CPUFAN = 0,
            PUMPFAN,
            SYSFAN1,
            SYSFAN2,
            SYSFAN3,
            SYSFAN4,
            SYSFAN5,
            SYSFAN6,
            SYSFAN7,
            SYSFAN8, // 10
            CPU1,
            CPU2,
            SYS,
            MOS,
            PCH,
            PCIE_1,
            PCIE_4,
            M2,
            Sensors1,
            Sensors2, // 20
            CPU,
            DDR,
            PELRAVELLogo,
            GIF,
            SystemMessage,
            GAMEBOOT,
		    DEMOMode,
		    DeleteProfile = 29,
            Enum_Maximum
        }

        /// <summary>
        /// Same numeric range as Enum_OLED_HWMonitorOffset (Enum_Maximum 30), but several names sit
        /// at other values: index 6 is ChipSet here and SYSFAN5 there. Set_OLED_ShowHWMonitor
        /// labels its slots with the other enum, so an array built with this one is still sent
        /// purely by value, index i to byte i + 2.
        /// </summary>
        public enum Enum_OLED_HWMonitorOffset_7C34
        {
            CPUFAN = 0,
            PUMPFAN,
            SYSFAN1,
            SYSFAN2,
            SYSFAN3,
            SYSFAN4,
            ChipSet, // <-
            SYSFAN5,
            SYSFAN6,
            SYSFAN7, // 9
            CPU_Core,
            CPU_Temp, // <-
            SYS,
            MOS,
            PCH,
            PCIE_1,
            PCIE_3,
            M2,
            Sensors1,
            Sensors2, // 19
            CPU,
            DDR,
            PELRAVELLogo,
            GIF,
            SystemMessage,
            GAMEBOOT,
            DEMOMode,
            DeleteProfile = 29,  // 29
            Enum_Maximum
        }

        /// <summary>
        /// Source that Set_ReturnToDefault copies over FeatureData; it must hold at least 185
        /// bytes, or that Array.Copy throws.
        /// </summary>
        public byte[] DefaultFeatureData =
        {
            0x52, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x01,
            0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x14, 0x01, 0xFF,
            0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x14, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x82, 0x4C, 0x0A, 0x01, 0xFF,
            0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x1A, 0xFF, 0x00, 0x00, 0xA8, 0x00, 0xFF, 0x00, 0xBF, 0x00, 0x20, 0xFF, 0x00, 0x00,
            0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00,
            0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00,
            0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00,
            0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF,
            0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00,
            0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x00
        };

        /// <summary>
        /// Working copy of the lighting feature report, shared by every LED getter and setter.
        /// Get_CurrentLedSetting replaces it, the Set_* helpers edit it in place, and
        /// Set_SendLedSetting sends it whole. Set_AllBoard rejects it unless index 0 is 0x52.
        /// </summary>
        public byte[] FeatureData =
        {
            0x52, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x01,
            0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x14, 0x01, 0xFF,
            0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x14, 0x01, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x82, 0x4C, 0x0A, 0x01, 0xFF,
            0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x1A, 0xFF, 0x00, 0x00, 0xA8, 0x00, 0xFF, 0x00, 0xBF, 0x00, 0x20, 0xFF, 0x00, 0x00,
            0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00,
            0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00,
            0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00,
            0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF,
            0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00,
            0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x20, 0xFF, 0x00, 0x00, 0x28, 0x00, 0xFF, 0x00, 0x80, 0x00, 0x00
        };
    }
}
