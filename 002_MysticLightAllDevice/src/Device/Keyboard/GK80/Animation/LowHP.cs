using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    /// <summary>
    /// The sources hold no LowHP frames. Placeholder: the eight Circle rings, each lit red
    /// (Step_All) and then turned black (Step_All_b), so a red ring flashes outward from Key_78.
    /// </summary>
    class LowHP
    {
        public static readonly List<byte[,]> Step_All = Circle.Step_All_RGB(byte.MaxValue, 0, 0);

        public static readonly List<byte[,]> Step_All_b = Circle.Step_All_RGB(0, 0, 0);
    }
}
