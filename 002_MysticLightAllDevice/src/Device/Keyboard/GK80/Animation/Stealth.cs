using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    /// <summary>
    /// The sources hold no Stealth frames. Placeholder: the eight Circle rings from the outside in,
    /// in the given color.
    /// </summary>
    class Stealth
    {
        public static List<byte[,]> Step_All_RGB(byte r, byte g, byte b)
        {
            return Circle.Step_All_RGB_Reverse(r, g, b);
        }
    }
}
