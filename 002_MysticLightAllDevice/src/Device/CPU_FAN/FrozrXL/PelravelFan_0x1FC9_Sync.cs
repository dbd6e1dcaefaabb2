/*
 * Wraps one HID device that HID_Basic opens with the numbers 8137 and 11. Init opens it and stores
 * the handle in a field, SetColor sends a 16-byte feature report through that handle, and
 * CloseDevice releases it. SetColor and CloseDevice use whatever handle Init last stored, so Init
 * must have returned true first. IsDeviceConnect is static and checks for the device without
 * touching the handle.
 */
using System;
using MsiHid;

namespace MysticLight_AllDevice.Device.CPU_FAN.FrozrXL
{
    public class PelravelFan_0x1FC9_Sync
    {
        /// <summary>
        /// Holds IntPtr.Zero until Init succeeds and again after a successful CloseDevice; a failed
        /// close leaves the old handle in place.
        /// </summary>
        IntPtr Device_PelravelFan_0x1FC9;

        public bool Init()
        {
            Device_PelravelFan_0x1FC9 = HID_Basic.openMyDevice(8137, 11, 0, 0, 1);
            // new System.IntPtr() equals IntPtr.Zero, so any non-zero handle counts as opened.
            if (Device_PelravelFan_0x1FC9 != new System.IntPtr())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsDeviceConnect()
        {
            int r = HID_Basic.IsDeviceConnect(8137, 11, 0, 0);
            // Only a return of exactly 1 counts as connected; any other value gives false.
            if (r == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool CloseDevice()
        {
            int result = HID_Basic.CloseDevice(Device_PelravelFan_0x1FC9);
            if (result == 1)
            {
                Device_PelravelFan_0x1FC9 = new System.IntPtr();
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool SetColor(byte style, byte R, byte G, byte B, byte brightness = 10, byte speed = 4, byte keep = 0)
        {
            int API_response;
            // Bytes 8 to 15 are never set and go out as zero.
            byte[] Input_0x1FC9_Data = new byte[16];
            Input_0x1FC9_Data[0] = 2;
            // style is a raw byte, so a mode value must be cast first; (byte)mode.Breathing puts 4
            // here.
            Input_0x1FC9_Data[1] = style;
            Input_0x1FC9_Data[2] = R;
            Input_0x1FC9_Data[3] = G;
            Input_0x1FC9_Data[4] = B;
            Input_0x1FC9_Data[5] = brightness;
            Input_0x1FC9_Data[6] = speed;
            Input_0x1FC9_Data[7] = keep;
            API_response = HID_Basic.SetFeature(Device_PelravelFan_0x1FC9, Input_0x1FC9_Data, 16);
            if (API_response == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public enum mode
        {
            Static = 1,
            Flashing = 2,
            Doubleflashing = 3,
            Breathing = 4,
            Random = 5,
            Off = 6,
            Music = 7,
            Rainbow = 8
        }
    }
}
