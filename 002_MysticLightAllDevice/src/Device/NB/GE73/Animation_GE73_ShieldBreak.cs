/*
 * Holds two key tables. Step_Shield is a one-step list that sets the fifteen keys of Step1 to 255,
 * 0, 0. Step_X is twelve white steps, built from Step2 through Step13, with one to four keys each.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.NB.GE73
{
    class Animation_GE73_ShieldBreak
    {
        const byte wr = 255, wg = 255, wb = 255;

        /// <summary>
        /// Step1 feeds only Step_Shield, and the later arrays feed only Step_X. Each array must
        /// stay above the list that reads it, because static initializers run in textual order.
        /// </summary>
        public static byte[] Step1 = new byte[] { 64, 65, 34, 35, 36, 37, 23, 28, 24, 12, 10, 11, 13, 5, 17 };
        /// <summary>
        /// The colour is passed as literal numbers rather than through a constant, and the list is
        /// built holding one table of fifteen rows.
        /// </summary>
        public static List<byte[,]> Step_Shield = new List<byte[,]> { KeyAndRGB(Step1, 255, 0, 0) };

        public static byte[] Step2 = new byte[] { 41, 58, 59 };
        public static byte[] Step3 = new byte[] { 31, 32, 33 };
        public static byte[] Step4 = new byte[] { 21, 23, 28 };
        public static byte[] Step5 = new byte[] { 11, 13, 14 };
        public static byte[] Step6 = new byte[] { 55, 54, 56 };
        public static byte[] Step7 = new byte[] { 228, 80, 81 };
        public static byte[] Step8 = new byte[] { 70, 71, 72 };
        public static byte[] Step9 = new byte[] { 39, 45, 46 };
        public static byte[] Step10 = new byte[] { 24, 12, 18 };
        public static byte[] Step11 = new byte[] { 9, 10, 11, 7 };
        public static byte[] Step12 = new byte[] { 29, 27, 6 ,225};
        public static byte[] Step13 = new byte[] { 224 };
        /// <summary>
        /// Step_X[0] comes from Step2, so index i holds the keys of Step(i + 2), and the final
        /// index 11 holds only key 224.
        /// </summary>
        public static List<byte[,]> Step_X = new List<byte[,]>
            {
                KeyAndRGB(Step2, wr, wg, wb),
                KeyAndRGB(Step3, wr, wg, wb),
                KeyAndRGB(Step4, wr, wg, wb),
                KeyAndRGB(Step5, wr, wg, wb),
                KeyAndRGB(Step6, wr, wg, wb),
                KeyAndRGB(Step7, wr, wg, wb),
                KeyAndRGB(Step8, wr, wg, wb),
                KeyAndRGB(Step9, wr, wg, wb),
                KeyAndRGB(Step10, wr, wg, wb),
                KeyAndRGB(Step11, wr, wg, wb),
                KeyAndRGB(Step12, wr, wg, wb),
                KeyAndRGB(Step13, wr, wg, wb),
            };

        /// <summary>
        /// Rows are key, red, green, blue, so KeyAndRGB(Step13, 255, 255, 255) gives the one row
        /// {224, 255, 255, 255}.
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
