// Stand-in for the MPG monitor's front-LED controller (HID VID 1038, PID 1126), which AllDevice and
// 004 name and the sources lack. IsDeviceConnect and DeviceCount (after Init) count the listed
// monitors; a deviceNumber at or above DeviceCount (0xff) means every monitor. Every call that reaches
// an open monitor is a line in the hardware log ("MPG call(args)").
using System.Linq;
using StandIn;

namespace MysticLight_AllDevice.Device.Monitor.MPG
{
    public class PELRAVEL_MLC
    {
        const int VID = 0x1038, PID = 0x1126;
        public int DeviceCount;

        public static int IsDeviceConnect()
        {
            return Hardware.Items("hid").Count(w => w.Length >= 2 && Hardware.ParseHex(w[0]) == VID && Hardware.ParseHex(w[1]) == PID);
        }

        public bool Init()
        {
            DeviceCount = IsDeviceConnect();
            return Send("Init");
        }

        public bool CloseDevice(int deviceNumber)
        {
            Send("CloseDevice", deviceNumber);
            DeviceCount = 0;
            return true;
        }

        public bool Set_Color(byte r, byte g, byte b, byte ledIndex, bool apply, int deviceNumber = 0xff)
        {
            return Send("Set_Color", r, g, b, ledIndex, apply, deviceNumber);
        }

        public bool Set_SyncColor(byte r, byte g, byte b, byte ledIndex, int deviceNumber = 0xff)
        {
            return Send("Set_SyncColor", r, g, b, ledIndex, deviceNumber);
        }

        public bool Set_SyncColor_Free(byte[,] ledAndRGB, int deviceNumber = 0xff)
        {
            return Send("Set_SyncColor_Free", ledAndRGB, deviceNumber);
        }

        public bool Style_Breathe(byte r, byte g, byte b, int speed, byte ledIndex, bool apply, int deviceNumber = 0xff)
        {
            return Send("Style_Breathe", r, g, b, speed, ledIndex, apply, deviceNumber);
        }

        public bool Style_Flashing(byte r, byte g, byte b, int speed, byte ledIndex, bool apply, int deviceNumber = 0xff)
        {
            return Send("Style_Flashing", r, g, b, speed, ledIndex, apply, deviceNumber);
        }

        public bool Style_RainbowWave(byte r, byte g, byte b, int speed, int direction, byte ledIndex, bool apply, int deviceNumber = 0xff)
        {
            return Send("Style_RainbowWave", r, g, b, speed, direction, ledIndex, apply, deviceNumber);
        }

        bool Send(string call, params object[] args)
        {
            if (DeviceCount < 1 || IsDeviceConnect() < 1)
                return false;
            Hardware.Log("MPG", call, args);
            return true;
        }
    }
}
