// Stand-in for the graphics-card vendor API wrapper Class_NDA and the RTX2080_TRIO card's lighting,
// which AllDevice names and the sources lack. The cards are the description's "gpu <model>" lines:
// NDA_GetGPUCounts counts them, and RTX2080_TRIO reaches a card once NDA_Initialize has run and a line
// names the model RTX2080_TRIO. Every call that reaches a card is a line in the hardware log.
using System;
using System.Linq;
using StandIn;

namespace MysticLight_AllDevice.Device
{
    public static class Class_NDA
    {
        internal static bool Initialized;

        public static bool NDA_Initialize()
        {
            Initialized = true;
            return true;
        }

        public static bool NDA_GetGPUCounts(out long count)
        {
            count = Initialized ? Hardware.Items("gpu").Count : 0;
            return Initialized;
        }

        public static bool NDA_Unload()
        {
            Initialized = false;
            return true;
        }
    }
}

namespace MysticLight_AllDevice.Device.GPU.RTX2080_TRIO
{
    public class RTX2080_TRIO
    {
        const string Model = "RTX2080_TRIO";

        public bool Style_Static(byte r, byte g, byte b)
        {
            return Send("Style_Static", r, g, b);
        }

        public bool Style_Breathe(byte r, byte g, byte b)
        {
            return Send("Style_Breathe", r, g, b);
        }

        public bool Style_Flashing(byte r, byte g, byte b)
        {
            return Send("Style_Flashing", r, g, b);
        }

        public bool Style_Rainbow()
        {
            return Send("Style_Rainbow");
        }

        bool Send(string call, params object[] args)
        {
            if (!Class_NDA.Initialized || !Hardware.Items("gpu").Any(w => w.Length >= 1 && string.Equals(w[0], Model, StringComparison.OrdinalIgnoreCase)))
                return false;
            Hardware.Log(Model, call, args);
            return true;
        }
    }
}
