/*
 * Finds and drives USB HID devices with vendor 0x1462 and product 0x3FA4 through MsiHid.HID_Basic.
 * Init must run first. It opens each enumerated device, reads its ID and model index, and keeps in
 * Devices_Array only the devices whose model index is 0x32–0x36; DeviceCount holds how many were
 * kept. Lighting settings are built up in the shared 78-byte FeatureData buffer by the Sort_Style
 * and Sort_Color methods, one field set for the top-up zone and one for the top-down zone.
 * Set_Apply and Set_AllBoard then send the buffer as a single feature report. Short commands (ID,
 * firmware version, volume) use 64-byte output reports that begin with 0x01 followed by a command
 * byte.
 */
using MsiHid;
using System;

namespace UC_Mystic_Light
{
    public class MAG_Monitor
    {
        public MAG_Monitor() { }
        /// <summary>
        /// These numbers are written into FeatureData bytes 1 and 12 by the Sort_Style methods;
        /// Set_SyncStatic uses NoAnimation (1).
        /// </summary>
        public enum LightingMode
        {
            Disable = 0,
            NoAnimation = 0x01,
            Breathing = 0x02,
            Flashing = 0x03,
            DoubleFlashing = 0x04,
            Lighting = 0x05,
            MSIMarquee = 0x06,
            Meteor = 0x07,
            WaterDrop = 0x08,
            MSIRainbow = 0x09,
            POP = 0x0a,
            RAP = 0x0b,
            JAZZ = 0x0c,
            Play = 0x0d,
            Movie = 0x0e,
            ColorRing = 0x0f,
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
            RainbowWave = 0x1a,
            Visor = 0x1b,
            JRainbow = 0x1c,
            RainbowFlahing = 0x1D,
            RainbowDoubleFlashing = 0x1E,
            Random = 0x1F,
        };

        /// <summary>
        /// Holds one opened device. DeviceNumber is the enumeration index, which can differ from
        /// the device's slot in Devices_Array when earlier devices were rejected.
        /// </summary>
        public class OneDevice
        {
            public IntPtr Handle = IntPtr.Zero;
            public int ID;
            public int DeviceNumber;
            public OneDevice() { }
        }
        public const int VID_MSI_MLC = 0x1462;
        public const int PID_MSI_MLC = 0x3FA4;
        /// <summary>
        /// Devices_Array holds at most 20 devices. MaxDataLength covers the whole feature report,
        /// from byte 0 (0x71) to byte 77 (the save flag).
        /// </summary>
        private const Byte MaxDeviceSupportNum = 20;
        private const int MaxDataLength = 78;

        /// <summary>
        /// Init fills this from slot 0 upward. Only slots below DeviceCount hold devices; the
        /// remaining slots stay null.
        /// </summary>
        public MAG_Monitor.OneDevice[] Devices_Array = new MAG_Monitor.OneDevice[MaxDeviceSupportNum];
        /// <summary>
        /// Shared report under construction. The Sort_* methods write into it field by field, so
        /// values from earlier calls stay in place until Set_SyncStatic replaces the array or
        /// ClearData zeroes part of it.
        /// </summary>
        private Byte[] FeatureData = new Byte[MaxDataLength];
        private Byte[] InputData = new Byte[64];
        private Byte[] OutputData = new Byte[64];

        public int DeviceCount;
        /// <summary>
        /// Zeroes InputData, OutputData and the first 64 bytes of FeatureData, since the length
        /// passed is OutputData.Length. FeatureData bytes 64–77 keep their values.
        /// </summary>
        private void ClearData()
        {
            Array.Clear(FeatureData, 0, OutputData.Length);
            Array.Clear(OutputData, 0, OutputData.Length);
            Array.Clear(InputData, 0, InputData.Length);
        }

        /// <summary>
        /// Rebuilds the device list and count from scratch. Returns true only when at least one
        /// device passes the model check.
        /// </summary>
        public bool Init()
        {
            int status = 1, intRetCode = 0;
            bool Result = false;
            Byte ModelIndex = 0;

            Devices_Array = new MAG_Monitor.OneDevice[MaxDeviceSupportNum];

            ClearData();

            DeviceCount = 0;

            // Number of connected devices with this vendor and product. A result of 0 means the
            // loop never runs and Init returns false.
            intRetCode = MsiHid.HID_Basic.IsDeviceConnect_Number(VID_MSI_MLC, PID_MSI_MLC, 0, 0);

            if (intRetCode == 0)
                Result = false;


            for (int i = 0; i < intRetCode; i++)
            {
                MAG_Monitor.OneDevice OneDevice = new MAG_Monitor.OneDevice();
                OneDevice.DeviceNumber = i;
                // openMyDevice_Read takes a 1-based index, so loop index i is passed as i + 1.
                OneDevice.Handle = MsiHid.HID_Basic.openMyDevice_Read(VID_MSI_MLC, PID_MSI_MLC, 0, 0, (ushort)(i + 1));
                if (OneDevice.Handle != IntPtr.Zero)
                {
                    status = 1;
                    OutputData[0] = 0x01;
                    OutputData[1] = 0xB4;
                    // Command 0xB4 requests the ID. status starts at 1 and each call's result is
                    // ANDed into it, so a call that returns 0 leaves status at 0.
                    status &= MsiHid.HID_Basic.WriteDeviceOutput(OneDevice.Handle, OutputData, (ushort)OutputData.Length);
                    InputData[0] = 0x01;
                    status &= MsiHid.HID_Basic.ReadDeviceInput(OneDevice.Handle, InputData, (ushort)InputData.Length);
                    // The ID is assembled little-endian: reply bytes 2–5 of 0x78, 0x56, 0x34, 0x12
                    // give 0x12345678.
                    OneDevice.ID = InputData[5] << 24 | InputData[4] << 16 | InputData[3] << 8 | InputData[2];
                    // Runs after the ID has been extracted, because GetCurrentModelIndex clears
                    // InputData and OutputData.
                    ModelIndex = GetCurrentModelIndex(OneDevice.Handle);

                    // A failed model query returns 0, which is outside 0x32–0x36, so that device
                    // is rejected as well. Accepted devices are packed contiguously from slot 0.
                    if (status == 1 && ModelIndex >= 0x32 && ModelIndex <= 0x36)
                    {
                        Devices_Array[DeviceCount] = OneDevice;
                        DeviceCount += 1;
                        Result = true;
                    }
                }
            }

            if (Result)
                return true;

            return false;
        }

        /// <summary>
        /// Sends a fixed 9-byte command and returns reply byte 10 as the model index. Returns 0 if
        /// either transfer fails.
        /// </summary>
        private Byte GetCurrentModelIndex(IntPtr Handle)
        {
            int status = 1;

            ClearData();

            OutputData[0] = 0x01;
            OutputData[1] = 0x35;
            OutputData[2] = 0x38;
            OutputData[3] = 0x30;
            OutputData[4] = 0x30;
            OutputData[5] = 0x31;
            OutputData[6] = 0x34;
            OutputData[7] = 0x30;
            OutputData[8] = 0x0d;

            status &= MsiHid.HID_Basic.WriteDeviceOutput(Handle, OutputData, (ushort)OutputData.Length);
            InputData[0] = 0x01;
            status &= MsiHid.HID_Basic.ReadDeviceInput(Handle, InputData, (ushort)InputData.Length);
            if (status == 1)
                return InputData[10];

            return 0;
        }

        /// <summary>
        /// Sends command 0xB0; reply byte 3 becomes highVersion and byte 2 becomes lowVersion. Both
        /// ref values are assigned even when status is 0, so check the return value before using
        /// them.
        /// </summary>
        public bool Get_FwVersion(ref Byte highVersion, ref Byte lowVersion, int deviceNumber)
        {
            int status = 1;

            if (deviceNumber >= DeviceCount)
                return false;

            Array.Clear(OutputData, 0, OutputData.Length);
            Array.Clear(InputData, 0, OutputData.Length); 
            
            OutputData[0] = 0x01;
            OutputData[1] = 0xB0;

            status &= MsiHid.HID_Basic.WriteDeviceOutput(Devices_Array[deviceNumber].Handle, OutputData, (ushort)OutputData.Length);
            status &= MsiHid.HID_Basic.ReadDeviceInput(Devices_Array[deviceNumber].Handle, InputData, (ushort)InputData.Length);

            highVersion = InputData[3];
            lowVersion = InputData[2];

            if (status == 1)
                return true;

            return false;
        }

        /// <summary>
        /// Writes the top-down zone fields: mode at byte 12, speed at 16 clamped to 2, brightness
        /// at 17 clamped to 100, and byte 21 set to 0x80 when ColorSelection is 1 or more,
        /// otherwise 0. For example, speed 5 and brightness 150 are stored as 2 and 100. This only
        /// writes to FeatureData; nothing is sent until Set_Apply.
        /// </summary>
        public void Sort_Style_TOPDOWN(Byte mode, Byte speed = 1, Byte brightness = 100, Byte ColorSelection = 0)
        {
            Byte bri = brightness, sp = speed;
            if (bri > 100) bri = 100;
            if (sp > 2) sp = 2;

            FeatureData[0] = 0x71;
            FeatureData[12] = mode;
            FeatureData[16] = sp;
            FeatureData[17] = bri;
           
            if (ColorSelection >= 1)
                FeatureData[21] = 0x80;
            else
                FeatureData[21] = 0;
        }

        /// <summary>
        /// Top-up version of Sort_Style_TOPDOWN, writing bytes 1, 5, 6 and 10. The speed default of
        /// 100 is clamped, so an omitted speed is stored as 2.
        /// </summary>
        public void Sort_Style_TOPUP(Byte mode, Byte speed = 100, Byte brightness = 100, Byte ColorSelection = 0)
        {
            Byte bri = brightness, sp = speed;
            if (bri > 100) bri = 100;
            if (sp > 2) sp = 2;

            FeatureData[0] = 0x71;
            FeatureData[1] = mode;
            FeatureData[5] = sp;
            FeatureData[6] = bri;

            if (ColorSelection >= 1)
                FeatureData[10] = 0x80;
            else
                FeatureData[10] = 0;

            
        }

        /// <summary>
        /// Writes the top-down colors. The two style colors go to bytes 13–15 and 18–20. The nine
        /// LED rows, each holding R, G, B, go to byte 50 + 3·row, so row 8's blue lands at byte 76,
        /// just before the save flag.
        /// </summary>
        public void Sort_Color_TOPDOWN(Byte[,] StaticColorAToI, Byte StyleR1 = 255, Byte StyleG1 = 0, Byte StyleB1 = 0, Byte StyleR2 = 0, Byte StyleG2 = 255, Byte StyleB2 = 0)
        {
            // A - I =  9LED
            if (StaticColorAToI.GetLength(0) < 9 && StaticColorAToI.Rank != 2 && StaticColorAToI.GetLength(1) != 3)
                return;

            FeatureData[0] = 0x71;
            FeatureData[13] = StyleR1;
            FeatureData[14] = StyleG1;
            FeatureData[15] = StyleB1;
            FeatureData[18] = StyleR2;
            FeatureData[19] = StyleG2;
            FeatureData[20] = StyleB2;
            FeatureData[50] = StaticColorAToI[0, 0];
            FeatureData[51] = StaticColorAToI[0, 1];
            FeatureData[52] = StaticColorAToI[0, 2];
            FeatureData[53] = StaticColorAToI[1, 0];
            FeatureData[54] = StaticColorAToI[1, 1];
            FeatureData[55] = StaticColorAToI[1, 2];
            FeatureData[56] = StaticColorAToI[2, 0];
            FeatureData[57] = StaticColorAToI[2, 1];
            FeatureData[58] = StaticColorAToI[2, 2];
            FeatureData[59] = StaticColorAToI[3, 0];
            FeatureData[60] = StaticColorAToI[3, 1];
            FeatureData[61] = StaticColorAToI[3, 2];
            FeatureData[62] = StaticColorAToI[4, 0];
            FeatureData[63] = StaticColorAToI[4, 1];
            FeatureData[64] = StaticColorAToI[4, 2];
            FeatureData[65] = StaticColorAToI[5, 0];
            FeatureData[66] = StaticColorAToI[5, 1];
            FeatureData[67] = StaticColorAToI[5, 2];
            FeatureData[68] = StaticColorAToI[6, 0];
            FeatureData[69] = StaticColorAToI[6, 1];
            FeatureData[70] = StaticColorAToI[6, 2];
            FeatureData[71] = StaticColorAToI[7, 0];
            FeatureData[72] = StaticColorAToI[7, 1];
            FeatureData[73] = StaticColorAToI[7, 2];
            FeatureData[74] = StaticColorAToI[8, 0];
            FeatureData[75] = StaticColorAToI[8, 1];
            FeatureData[76] = StaticColorAToI[8, 2];
        }

        /// <summary>
        /// Top-up version of Sort_Color_TOPDOWN. The style colors go to bytes 2–4 and 7–9, and the
        /// LED rows to byte 23 + 3·row, so row 8 fills bytes 47–49, directly below the top-down LED
        /// block that starts at 50.
        /// </summary>
        public void Sort_Color_TOPUP(Byte[,] StaticColorAToI, Byte StyleR1 = 255, Byte StyleG1 = 0, Byte StyleB1 = 0, Byte StyleR2 = 0, Byte StyleG2 = 255, Byte StyleB2 = 0)
        {
            // A - I = 9LEDs
            if (StaticColorAToI.GetLength(0) < 9 && StaticColorAToI.Rank != 2 && StaticColorAToI.GetLength(1) != 3)
                return;

            FeatureData[0] = 0x71;
            FeatureData[2] = StyleR1;
            FeatureData[3] = StyleG1;
            FeatureData[4] = StyleB1;
            FeatureData[7] = StyleR2;
            FeatureData[8] = StyleG2;
            FeatureData[9] = StyleB2;
            FeatureData[23] = StaticColorAToI[0, 0];
            FeatureData[24] = StaticColorAToI[0, 1];
            FeatureData[25] = StaticColorAToI[0, 2]; 
            FeatureData[26] = StaticColorAToI[1, 0]; 
            FeatureData[27] = StaticColorAToI[1, 1]; 
            FeatureData[28] = StaticColorAToI[1, 2]; 
            FeatureData[29] = StaticColorAToI[2, 0]; 
            FeatureData[30] = StaticColorAToI[2, 1]; 
            FeatureData[31] = StaticColorAToI[2, 2]; 
            FeatureData[32] = StaticColorAToI[3, 0]; 
            FeatureData[33] = StaticColorAToI[3, 1]; 
            FeatureData[34] = StaticColorAToI[3, 2]; 
            FeatureData[35] = StaticColorAToI[4, 0]; 
            FeatureData[36] = StaticColorAToI[4, 1]; 
            FeatureData[37] = StaticColorAToI[4, 2]; 
            FeatureData[38] = StaticColorAToI[5, 0]; 
            FeatureData[39] = StaticColorAToI[5, 1]; 
            FeatureData[40] = StaticColorAToI[5, 2]; 
            FeatureData[41] = StaticColorAToI[6, 0]; 
            FeatureData[42] = StaticColorAToI[6, 1]; 
            FeatureData[43] = StaticColorAToI[6, 2]; 
            FeatureData[44] = StaticColorAToI[7, 0]; 
            FeatureData[45] = StaticColorAToI[7, 1]; 
            FeatureData[46] = StaticColorAToI[7, 2]; 
            FeatureData[47] = StaticColorAToI[8, 0]; 
            FeatureData[48] = StaticColorAToI[8, 1]; 
            FeatureData[49] = StaticColorAToI[8, 2]; 
        }

        /// <summary>
        /// Sets every LED and both style colors in both zones to one RGB value with no animation.
        /// FeatureData is first replaced by a zeroed array so that fields from earlier Sort_* calls
        /// are not sent. The default deviceNumber of 0xff is at least DeviceCount, so the report
        /// goes to every device.
        /// </summary>
        public bool Set_SyncStatic(Byte R, Byte G, Byte B, Byte brightness = 100 ,int deviceNumber = 0xff)
        {
            Byte[,] Temp = new Byte[9, 3] {{ R, G, B },
                                        { R, G, B},
                                        { R, G, B},
                                        { R, G, B},
                                        { R, G, B},
                                        { R, G, B},
                                        { R, G, B},
                                        { R, G, B},
                                        { R, G, B}};

            FeatureData = new Byte[MaxDataLength];
            
            Sort_Style_TOPUP((Byte)LightingMode.NoAnimation, 1, brightness);
            Sort_Style_TOPDOWN((Byte)LightingMode.NoAnimation, 1, brightness);
            Sort_Color_TOPUP(Temp, R, G, B , R, G, B);
            Sort_Color_TOPDOWN(Temp, R, G, B , R, G, B);
            return Set_Apply(false, deviceNumber);
        }

        /// <summary>
        /// Byte 77 is set to 1 when saveToDevice is true and 0 otherwise, and is written just
        /// before sending so it always reflects this call.
        /// </summary>
        public bool Set_Apply(bool saveToDevice, int deviceNumber = 0xff)
        {
            if (saveToDevice == true)
                FeatureData[77] = 0x01;
            else
                FeatureData[77] = 0x00;

            return Set_AllBoard(FeatureData, deviceNumber);
        }

        /// <summary>
        /// With deviceNumber at or above DeviceCount, such as the default 0xff, this calls itself
        /// once per device and ANDs the results: with three devices, one failure makes the call
        /// return false while the other devices still receive the report. Data shorter than
        /// FeatureData, or with a first byte other than 0x71, is refused before any I/O.
        /// </summary>
        public bool Set_AllBoard(Byte[] data, int deviceNumber = 0xff)
        {
            int status;

            if (DeviceCount == 0)
                return false;

            if (deviceNumber >= DeviceCount)
            {
                bool ret = true;
                for (int i = 0; i < DeviceCount; i++)
                {
                    ret &= Set_AllBoard(data, i);
                }
                return ret;
            }

            if (data.Length < FeatureData.Length)
                return false;

            if (data[0] != 0x71 || data.Length < FeatureData.Length)
                return false;

            status = MsiHid.HID_Basic.SetFeature(Devices_Array[deviceNumber].Handle, data, (ulong)FeatureData.Length);

            if (status == 1)
                return true;

            return false;
        }

        /// <summary>
        /// Sends command 0xC2 with the volume in byte 3, clamped to 100 (130 becomes 100). It uses
        /// its own 64-byte buffer and reads no reply, so the shared buffers are left untouched.
        /// deviceNumber values at or above DeviceCount send to every device, as in Set_AllBoard.
        /// </summary>
        public bool Set_Volume(Byte main, int deviceNumber = 0xff)
        {
            int status = 1;

            if (DeviceCount == 0)
                return false;

            if (deviceNumber >= DeviceCount)
            {
                bool ret = true;
                for (int i = 0; i < DeviceCount; i++)
                {
                    ret &= Set_Volume(main, i);
                }
                return ret;
            }

            Byte[] data = new Byte[64];

            Byte main_vol = main;
            if (main_vol > 100) main_vol = 100;

            data[0] = 0x01;
            data[1] = 0xC2;
            data[3] = main_vol;

            status &= MsiHid.HID_Basic.WriteDeviceOutput(Devices_Array[deviceNumber].Handle, data, (ulong)data.Length);

            if (status == 1)
                return true;

            return false;
        }

        /// <summary>
        /// Sends the same 0xB4 query that Init uses. id is assembled little-endian from reply bytes
        /// 2–5 and is assigned even when status is 0.
        /// </summary>
        public bool GetID(ref int id, int deviceNumber)
        {
            int status = 1;
            
            if (deviceNumber >= DeviceCount)
                return false;

            Array.Clear(OutputData, 0, OutputData.Length);
            Array.Clear(InputData, 0, OutputData.Length);

            OutputData[0] = 0x01;
            OutputData[1] = 0xB4;

            status &= MsiHid.HID_Basic.WriteDeviceOutput(Devices_Array[deviceNumber].Handle, OutputData, (ushort)OutputData.Length);
            status &= MsiHid.HID_Basic.ReadDeviceInput(Devices_Array[deviceNumber].Handle, InputData, (ushort)InputData.Length);

            id = InputData[5] << 24 | InputData[4] << 16 | InputData[3] << 8 | InputData[2];

            if (status == 1)
                return true;

            return false;
        }
        
        /// <summary>
        /// Sends command 0xB6 and reads a reply. Only the transfer status is reported to the
        /// caller.
        /// </summary>
        public bool SetID(int id, int deviceNumber)
        {
            int status = 1;

            if (deviceNumber >= DeviceCount)
                return false;

            Array.Clear(OutputData, 0, OutputData.Length);
            Array.Clear(InputData, 0, OutputData.Length);

            OutputData[0] = 0x01;
            OutputData[1] = 0xB6;
            
            // id is split little-endian into bytes 2–5: 0x12345678 is sent as 0x78, 0x56, 0x34,
            // 0x12.
            OutputData[2] = (byte)(id & 0xff);
            OutputData[3] = (byte)((id >> 8) & 0xff);
            OutputData[4] = (byte)((id >> 16) & 0xff);
            OutputData[5] = (byte)((id >> 24) & 0xff);
            

            status &= MsiHid.HID_Basic.WriteDeviceOutput(Devices_Array[deviceNumber].Handle, OutputData, (ushort)OutputData.Length);
            status &= MsiHid.HID_Basic.ReadDeviceInput(Devices_Array[deviceNumber].Handle, InputData, (ushort)InputData.Length);

             id = InputData[5] << 24 | InputData[4] << 16 | InputData[3] << 8 | InputData[2];

            if (status == 1)
                return true;

            return false;
        }
    }
}
