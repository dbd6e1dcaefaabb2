// Stand-in for the B926 board's lighting controller (HID VID 1462, PID B926), which AllDevice names and
// the sources lack. Present when the hardware description lists that VID/PID; every style call on an
// open, present board is a line in the hardware log ("B926 call(args)").
using StandIn;

namespace MysticLight_AllDevice.Device.MB_Z390
{
    public class PELRAVEL_B926_LED : HidDevice
    {
        const int VID = 0x1462, PID = 0xB926;

        public PELRAVEL_B926_LED() : base("B926", VID, PID) { }

        public static bool IsDeviceConnect()
        {
            return Hardware.HasHid(VID, PID);
        }

        public bool Set_Style_Static(byte r, byte g, byte b)
        {
            return Send("Set_Style_Static", r, g, b);
        }

        public bool Set_Style_Breathing(byte r, byte g, byte b)
        {
            return Send("Set_Style_Breathing", r, g, b);
        }

        public bool Set_Style_Flashing(byte r, byte g, byte b)
        {
            return Send("Set_Style_Flashing", r, g, b);
        }

        public bool Set_Style_RainbowWave()
        {
            return Send("Set_Style_RainbowWave");
        }
    }
}
