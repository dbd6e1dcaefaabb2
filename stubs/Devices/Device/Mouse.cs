// Stand-in for the GM50 mouse (HID VID 0DB0, PID 0D50), which AllDevice names and the sources lack.
// IsDeviceConnect counts the listed mice; Init(n) opens the n-th. Every call on an open, present mouse
// is a line in the hardware log ("GM50 call(args)").
using System.Linq;
using StandIn;

namespace MysticLight_AllDevice.Device.Mouse.GM50
{
    public class Class_GM50
    {
        const int VID = 0x0DB0, PID = 0x0D50;
        int number;

        public static int IsDeviceConnect()
        {
            return Hardware.Items("hid").Count(w => w.Length >= 2 && Hardware.ParseHex(w[0]) == VID && Hardware.ParseHex(w[1]) == PID);
        }

        public bool Init(int deviceNumber)
        {
            number = IsDeviceConnect() >= deviceNumber ? deviceNumber : 0;
            return Send("Init", deviceNumber);
        }

        public bool CloseDevice()
        {
            Send("CloseDevice");
            number = 0;
            return true;
        }

        public bool Static(byte r, byte g, byte b)
        {
            return Send("Static", r, g, b);
        }

        public bool Breath(byte r, byte g, byte b)
        {
            return Send("Breath", r, g, b);
        }

        public bool Flashing(byte r, byte g, byte b)
        {
            return Send("Flashing", r, g, b);
        }

        public bool Rainbow()
        {
            return Send("Rainbow");
        }

        bool Send(string call, params object[] args)
        {
            if (number < 1 || IsDeviceConnect() < number)
                return false;
            Hardware.Log("GM50", call, args);
            return true;
        }
    }
}
