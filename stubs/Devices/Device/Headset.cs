// Stand-in for the GH70 headset's lighting (HID VID 0D22, PID 2871), which AllDevice names and the
// sources lack. Present when the hardware description lists that VID/PID; every call on an open,
// present headset is a line in the hardware log ("GH70 call(args)").
using StandIn;

namespace MysticLight_AllDevice.Device.Headset
{
    public class GH70 : HidDevice
    {
        const int VID = 0x0D22, PID = 0x2871;

        public GH70() : base("GH70", VID, PID) { }

        public static bool IsGH70Connect()
        {
            return Hardware.HasHid(VID, PID);
        }

        public bool Style_Static(byte[] r, byte[] g, byte[] b, int brightness)
        {
            return Send("Style_Static", r, g, b, brightness);
        }

        public bool Style_Breathing(byte[] r, byte[] g, byte[] b, int brightness, int speed, int direction)
        {
            return Send("Style_Breathing", r, g, b, brightness, speed, direction);
        }

        public bool Style_Style_OnceTwinkle(byte[] r, byte[] g, byte[] b, int brightness, int speed)
        {
            return Send("Style_Style_OnceTwinkle", r, g, b, brightness, speed);
        }

        public bool Style_Wave(int brightness, int speed)
        {
            return Send("Style_Wave", brightness, speed);
        }
    }
}
