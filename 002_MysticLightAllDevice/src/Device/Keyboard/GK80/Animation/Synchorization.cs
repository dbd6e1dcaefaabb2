using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    /// <summary>
    /// The sources hold no Synchorization frames. Placeholder: the eight Circle rings from Key_78
    /// outward, in the given color.
    /// </summary>
    class Synchorization
    {
        public static List<byte[,]> Step_All_RGB(byte r, byte g, byte b)
        {
            return Circle.Step_All_RGB(r, g, b);
        }
    }
}
