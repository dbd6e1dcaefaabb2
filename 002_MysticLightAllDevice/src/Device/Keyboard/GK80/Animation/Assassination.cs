using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    /// <summary>
    /// The sources hold no Assassination frames. Placeholder: the eight Circle rings from the
    /// outside in, red.
    /// </summary>
    class Assassination
    {
        public static readonly List<byte[,]> Step_All = Circle.Step_All_RGB_Reverse(byte.MaxValue, 0, 0);
    }
}
