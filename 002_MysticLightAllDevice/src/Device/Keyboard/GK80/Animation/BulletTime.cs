using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    /// <summary>
    /// The sources hold no BulletTime frames. Placeholder: the eight Circle rings from the outside
    /// in, white, drawn over the base color.
    /// </summary>
    class BulletTime
    {
        public static readonly List<byte[,]> Step_All = Circle.Step_All_RGB_Reverse(byte.MaxValue, byte.MaxValue, byte.MaxValue);
    }
}
