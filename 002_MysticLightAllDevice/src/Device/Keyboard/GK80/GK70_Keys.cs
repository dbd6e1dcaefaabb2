using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80
{
    /// <summary>
    /// Windows virtual-key code to GK80/GK70 key number (0x00 to 0x90), one map per keyboard and
    /// layout. The sources hold none of the six tables. Placeholder: all six are the GK50LP
    /// keyboard's map, whose key numbers stay within 0x00 to 0x90.
    /// </summary>
    public static class GK70_Keys
    {
        public static Dictionary<int, byte> WindowsKeyToGK80_US = GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
        public static Dictionary<int, byte> WindowsKeyToGK80_EU = GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
        public static Dictionary<int, byte> WindowsKeyToGK80_JP = GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
        public static Dictionary<int, byte> WindowsKeyToGK70_US = GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
        public static Dictionary<int, byte> WindowsKeyToGK70_EU = GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
        public static Dictionary<int, byte> WindowsKeyToGK70_JP = GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter;
    }
}
