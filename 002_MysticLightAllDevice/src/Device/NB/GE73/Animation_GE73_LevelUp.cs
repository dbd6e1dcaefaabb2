/*
 * Builds a sixteen-step effect from eight key-code arrays. Step_Gold runs them from Shock8 in to
 * Shock1 and back out to Shock8 in the colour 255, 128, 0. Step_Black gives the same sequence in
 * black, index for index.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.NB.GE73
{
    class Animation_GE73_LevelUp
    {
        const byte br = 255, bg = 128, bb = 0;
        const byte zr = 0, zg = 0, zb = 0;


        /// <summary>
        /// These arrays are public, but KeyAndRGB copies their values into new arrays, so changing
        /// them after the type loads does not alter the built lists. Static initializers run in
        /// textual order, so these arrays must stay above the lists.
        /// </summary>
        public static byte[] Shock1 = new byte[] { 24 };
        public static byte[] Shock2 = new byte[] { 36, 37, 28, 12, 11, 13 };
        public static byte[] Shock3 = new byte[] { 23, 35, 64, 65, 66, 38, 18, 14, 16, 17, 5, 10 };
        public static byte[] Shock4 = new byte[] { 67, 39, 19, 15, 54, 63, 34, 21, 9, 25, 44 };
        public static byte[] Shock5 = new byte[] { 62, 33, 8, 7, 6, 44, 68, 45, 47, 51, 55, 100 };
        public static byte[] Shock6 = new byte[] { 61, 32, 26, 22, 27, 44, 69, 46, 48, 52, 56, 230 };
        public static byte[] Shock7 = new byte[] { 60, 31, 20, 4, 29, 226, 70, 71, 42, 49, 40, 229, 227, 228 };
        public static byte[] Shock8 = new byte[] { 59, 30, 43, 57, 225, 240, 72, 73, 83, 84, 95, 96, 92, 93, 89, 82, 80, 81 };

        /// <summary>
        /// The list holds sixteen tables. Shock1 sits at index 7 and again at index 8, so key 24 is
        /// set in two steps in a row where the sequence turns.
        /// </summary>
        public static List<byte[,]> Step_Gold = new List<byte[,]>
        {
            KeyAndRGB(Shock8, br, bg, bb),
            KeyAndRGB(Shock7, br, bg, bb),
            KeyAndRGB(Shock6, br, bg, bb),
            KeyAndRGB(Shock5, br, bg, bb),
            KeyAndRGB(Shock4, br, bg, bb),
            KeyAndRGB(Shock3, br, bg, bb),
            KeyAndRGB(Shock2, br, bg, bb),
            KeyAndRGB(Shock1, br, bg, bb),

            KeyAndRGB(Shock1, br, bg, bb),
            KeyAndRGB(Shock2, br, bg, bb),
            KeyAndRGB(Shock3, br, bg, bb),
            KeyAndRGB(Shock4, br, bg, bb),
            KeyAndRGB(Shock5, br, bg, bb),
            KeyAndRGB(Shock6, br, bg, bb),
            KeyAndRGB(Shock7, br, bg, bb),
            KeyAndRGB(Shock8, br, bg, bb),
        };

        /// <summary>
        /// Uses the same order as Step_Gold, so Step_Black[i] holds black for exactly the keys in
        /// Step_Gold[i].
        /// </summary>
        public static List<byte[,]> Step_Black = new List<byte[,]>
        {
            KeyAndRGB(Shock8, zr, zg, zb),
            KeyAndRGB(Shock7, zr, zg, zb),
            KeyAndRGB(Shock6, zr, zg, zb),
            KeyAndRGB(Shock5, zr, zg, zb),
            KeyAndRGB(Shock4, zr, zg, zb),
            KeyAndRGB(Shock3, zr, zg, zb),
            KeyAndRGB(Shock2, zr, zg, zb),
            KeyAndRGB(Shock1, zr, zg, zb),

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
        /// Each row is key, red, green, blue, so KeyAndRGB(Shock2, 255, 128, 0) gives six rows, the
        /// first being {36, 255, 128, 0}.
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
