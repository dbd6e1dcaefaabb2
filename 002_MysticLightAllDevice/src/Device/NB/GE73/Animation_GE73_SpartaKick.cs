/*
 * Builds an eight-step effect that grows from the single key 24 to eighteen keys, in the colour 0,
 * 0, 255. Step_Black uses the same arrays in the same order, so index i of each list covers the
 * same keys.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.NB.GE73
{
    class Animation_GE73_SpartaKick
    {
        const byte br = 0, bg = 0, bb = 255;
        const byte zr = 0, zg = 0, zb = 0;


        /// <summary>
        /// These private arrays are read only by the list initializers below, which run after them
        /// in textual order; if the arrays were moved below, they would reach KeyAndRGB as null.
        /// </summary>
        private static byte[] Shock1 = new byte[] { 24 };
        private static byte[] Shock2 = new byte[] { 36, 37, 28, 12, 11, 13 };
        private static byte[] Shock3 = new byte[] { 23, 35, 64, 65, 66, 38, 18, 14, 16, 17, 5, 10 };
        private static byte[] Shock4 = new byte[] { 67, 39, 19, 15, 54, 63, 34, 21, 9, 25, 44 };
        private static byte[] Shock5 = new byte[] { 62, 33, 8, 7, 6, 44, 68, 45, 47, 51, 55, 100 };
        private static byte[] Shock6 = new byte[] { 61, 32, 26, 22, 27, 44, 69, 46, 48, 52, 56, 230 };
        private static byte[] Shock7 = new byte[] { 60, 31, 20, 4, 29, 226, 70, 71, 42, 49, 40, 229, 227, 228 };
        private static byte[] Shock8 = new byte[] { 59, 30, 43, 57, 225, 240, 72, 73, 83, 84, 95, 96, 92, 93, 89, 82, 80, 81 };
        /// <summary>
        /// The eight tables have row counts that follow the array lengths: 1, 6, 12, 11, 12, 12, 14
        /// and 18.
        /// </summary>
        public static List<byte[,]> Step_Blue = new List<byte[,]>
        {
        KeyAndRGB(Shock1, br, bg, bb),
        KeyAndRGB(Shock2, br, bg, bb),
        KeyAndRGB(Shock3, br, bg, bb),
        KeyAndRGB(Shock4, br, bg, bb),
        KeyAndRGB(Shock5, br, bg, bb),
        KeyAndRGB(Shock6, br, bg, bb),
        KeyAndRGB(Shock7, br, bg, bb),
        KeyAndRGB(Shock8, br, bg, bb),
        };
        public static List<byte[,]> Step_Black = new List<byte[,]>
        {
        KeyAndRGB(Shock1, zr, zg, zb),
        KeyAndRGB(Shock2, zr, zg, zb),
        KeyAndRGB(Shock3, zr, zg, zb),
        KeyAndRGB(Shock4, zr, zg, zb),
        KeyAndRGB(Shock5, zr, zg, zb),
        KeyAndRGB(Shock6, zr, zg, zb),
        KeyAndRGB(Shock7, zr, zg, zb),
        KeyAndRGB(Shock8, zr, zg, zb),
        };

        /// <summary>
        /// Each row holds a key and then red, green and blue, so KeyAndRGB(Shock2, 0, 0, 255)
        /// yields six rows starting with {36, 0, 0, 255}.
        /// </summary>
        public static byte[,] KeyAndRGB(byte[] keys, byte r, byte g, byte b)
        {
            byte[,] KeyAndRGB = new byte[keys.Length, 4];
            int i = 0;
            foreach (byte a in keys)
            {
                KeyAndRGB[i, 0] = a;
                KeyAndRGB[i, 1] = r;
                KeyAndRGB[i, 2] = g;
                KeyAndRGB[i, 3] = b;
                i++;
            }
            return KeyAndRGB;
        }
    }
}
