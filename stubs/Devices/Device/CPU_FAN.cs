// Stand-in for the MS4425 CPU-fan lighting controller (HID VID 0DB0, PID 48D1), which AllDevice names
// and the sources lack. Present when the hardware description lists that VID/PID; every call on an
// open, present controller is a line in the hardware log ("MS4425 call(args)").
using StandIn;

namespace MysticLight_AllDevice.Device.CPU_FAN.MS4425
{
    public class Nuvoton_MS4425_CPUFAN : HidDevice
    {
        const int VID = 0x0DB0, PID = 0x48D1;

        public Nuvoton_MS4425_CPUFAN() : base("MS4425", VID, PID) { }

        public static bool IsDeviceConnect()
        {
            return Hardware.HasHid(VID, PID);
        }

        public bool Set_SyncStatic(byte r, byte g, byte b, int brightness)
        {
            return Send("Set_SyncStatic", r, g, b, brightness);
        }

        public bool Set_JFAN1(int mode, byte r, byte g, byte b, int brightness, int speed)
        {
            return Send("Set_JFAN1", mode, r, g, b, brightness, speed);
        }

        public bool Set_JFAN2(int mode, byte r, byte g, byte b, int brightness, int speed)
        {
            return Send("Set_JFAN2", mode, r, g, b, brightness, speed);
        }

        public bool Set_JRGB1(int mode, byte r, byte g, byte b, int brightness, int speed)
        {
            return Send("Set_JRGB1", mode, r, g, b, brightness, speed);
        }

        public bool Set_JRGB2(int mode, byte r, byte g, byte b, int brightness, int speed)
        {
            return Send("Set_JRGB2", mode, r, g, b, brightness, speed);
        }

        public bool Set_Apply(bool saveToDevice)
        {
            return Send("Set_Apply", saveToDevice);
        }
    }
}
