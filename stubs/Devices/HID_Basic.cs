// Stand-in for the HID bus wrapper MsiHid.HID_Basic (hid.dll/setupapi level) that 002's device files
// and 004's MAG_Monitor call. A device is present when the hardware description lists its VID/PID
// (the interface and collection numbers are ignored); the n-th open of a VID/PID needs n such lines.
// Every report written is a line in the hardware log ("hid VVVV:PPPP call(bytes)", "#n" after the
// PID for the n-th device); a read answers the last report written to that device, zeros before any.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace MsiHid
{
    public static class HID_Basic
    {
        class Device
        {
            public int Vid, Pid, Number;
            public string Name;
        }

        static readonly object Sync = new object();
        static readonly Dictionary<IntPtr, Device> Handles = new Dictionary<IntPtr, Device>();
        static readonly Dictionary<string, byte[]> LastReports = new Dictionary<string, byte[]>();
        static int lastHandle;

        public static IntPtr openMyDevice(int vid, int pid, int mi = 0, int col = 0, int number = 1)
        {
            return Open(vid, pid, number);
        }

        public static IntPtr openMyDevice_Read(int vid, int pid, int mi = 0, int col = 0, int number = 1)
        {
            return Open(vid, pid, number);
        }

        public static IntPtr openMyDevice_Overlapped(int vid, int pid, int mi = 0, int col = 0, int number = 1)
        {
            return Open(vid, pid, number);
        }

        public static int IsDeviceConnect(int vid, int pid, int mi = 0, int col = 0)
        {
            return Count(vid, pid) > 0 ? 1 : 0;
        }

        public static int IsDeviceConnect_Number(int vid, int pid, int mi = 0, int col = 0)
        {
            return Count(vid, pid);
        }

        public static int CloseDevice(IntPtr device)
        {
            lock (Sync)
                Handles.Remove(device);
            return 1;
        }

        public static int SetFeature(IntPtr device, byte[] data, ulong length)
        {
            return Write(device, "SetFeature", data, length);
        }

        public static int WriteDeviceOutput(IntPtr device, byte[] data, ulong length)
        {
            return Write(device, "WriteDeviceOutput", data, length);
        }

        public static int WriteDeviceOutput_Overlapped(IntPtr device, byte[] data, ulong length)
        {
            return Write(device, "WriteDeviceOutput_Overlapped", data, length);
        }

        /// <summary>Byte 0 keeps the report id the caller put there.</summary>
        public static int GetFeature(IntPtr device, byte[] data, ulong length)
        {
            return Read(device, data, length, 1);
        }

        public static int ReadDeviceInput(IntPtr device, byte[] data, ulong length)
        {
            return Read(device, data, length, 0);
        }

        public static int ReadDeviceInput_Overlapped(IntPtr device, byte[] data, ulong length)
        {
            return Read(device, data, length, 0);
        }

        static int Count(int vid, int pid)
        {
            return Hardware.Items("hid").Count(w => w.Length >= 2 && Hardware.ParseHex(w[0]) == vid && Hardware.ParseHex(w[1]) == pid);
        }

        static IntPtr Open(int vid, int pid, int number)
        {
            if (number < 1 || Count(vid, pid) < number)
                return IntPtr.Zero;
            lock (Sync)
            {
                var handle = new IntPtr(++lastHandle);
                string name = string.Format("hid {0:X4}:{1:X4}", vid, pid) + (number > 1 ? "#" + number : "");
                Handles[handle] = new Device { Vid = vid, Pid = pid, Number = number, Name = name };
                return handle;
            }
        }

        /// <summary>The open device behind the handle while the description still lists it, else null.</summary>
        static Device Find(IntPtr handle)
        {
            Device device;
            lock (Sync)
                if (!Handles.TryGetValue(handle, out device))
                    return null;
            return Count(device.Vid, device.Pid) >= device.Number ? device : null;
        }

        static int Write(IntPtr handle, string call, byte[] data, ulong length)
        {
            Device device = Find(handle);
            if (device == null || data == null)
                return 0;
            byte[] report = data.Take((int)Math.Min(length, (ulong)data.Length)).ToArray();
            lock (Sync)
                LastReports[device.Name] = report;
            Hardware.Log(device.Name, call, report);
            return 1;
        }

        static int Read(IntPtr handle, byte[] data, ulong length, int first)
        {
            Device device = Find(handle);
            if (device == null || data == null)
                return 0;
            byte[] report;
            lock (Sync)
                LastReports.TryGetValue(device.Name, out report);
            int count = (int)Math.Min(length, (ulong)data.Length);
            for (int i = first; i < count; i++)
                data[i] = report != null && i < report.Length ? report[i] : (byte)0;
            return 1;
        }
    }
}
