/*
 * Builds static tables for twelve lighting steps. SP1 to SP12 list key codes for each step,
 * KeyAndRGB turns each list into rows of key, red, green and blue, and Step_All holds one white
 * table per step.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.NB.GE73
{
    class Animation_GE73_SpecialSkill
    {
        static public byte[] SP1 = { 0x29, 0x3A, 0x3B };//sp_SP1_1
        static public byte[] SP2 = { 0x1F, 0x20, 0x21 };//sp_SP2_1
        static public byte[] SP3 = { 0x15, 0x17, 0x1C };//sp_SP3_1
        static public byte[] SP4 = { 0x0B, 0x0D, 0x0E };//sp_SP4_1
        static public byte[] SP5 = { 0x37, 0x36, 0x38 };//sp_SP5_1
        static public byte[] SP6 = { 0xE4, 0x50, 0x51 };//sp_SP6_1
        static public byte[] SP7 = { 0x46, 0x47, 0x48 };//sp_SP7_1
        static public byte[] SP8 = { 0x27, 0x2D, 0x2E };//sp_SP8_1
        static public byte[] SP9 = { 0x18, 0x0C, 0x12 };//sp_SP9_1
        static public byte[] SP10 = { 0x09, 0x0A, 0x0B, 0x07 };//sp_SP10_1
        static public byte[] SP11 = { 0x1D, 0x1B, 0x06, 0xE1 };//sp_SP11_1
        static public byte[] SP12 = { 0xE0 };//sp_SP12_1
        /// <summary>
        /// Holds the same 36 codes as SP1 to SP12 concatenated in order, written in decimal (41 is
        /// 0x29). 11 appears twice because both SP4 and SP10 contain 0x0B.
        /// </summary>
        static public byte[] SPALL = { 41, 58, 59, 31, 32, 33, 21, 23, 28, 11, 13, 14, 55, 54, 56, 228, 80, 81, 70, 71, 72, 39, 45, 46, 24, 12, 18, 9, 10, 11, 0x07, 29, 27, 6, 225, 224 };

        /// <summary>
        /// The SP arrays above are already set when this runs, and wr/wg/wb are const, so using
        /// them before their declaration is fine. An SP array moved below this line would reach
        /// KeyAndRGB as null and break type initialization.
        /// </summary>
        static public List<byte[,]> Step_All = new List<byte[,]>{ KeyAndRGB(SP1, wr, wg, wb),
                                                                  KeyAndRGB(SP2, wr, wg, wb),
                                                                  KeyAndRGB(SP3, wr, wg, wb),
                                                                  KeyAndRGB(SP4, wr, wg, wb),
                                                                  KeyAndRGB(SP5, wr, wg, wb),
                                                                  KeyAndRGB(SP6, wr, wg, wb),
                                                                  KeyAndRGB(SP7, wr, wg, wb),
                                                                  KeyAndRGB(SP8, wr, wg, wb),
                                                                  KeyAndRGB(SP9, wr, wg, wb),
                                                                  KeyAndRGB(SP10, wr, wg, wb),
                                                                  KeyAndRGB(SP11, wr, wg, wb),
                                                                  KeyAndRGB(SP12, wr, wg, wb)};
        private const byte wr = 0xFF;
        private const byte wg = 0xFF;
        private const byte wb = 0xFF;


        /// <summary>
        /// Returns keys.Length rows of key, r, g, b; SP12 in white gives {{0xE0, 0xFF, 0xFF,
        /// 0xFF}}. An empty keys array gives zero rows, and duplicate keys give duplicate rows.
        /// </summary>
        static public byte[,] KeyAndRGB(byte[] keys, byte r, byte g, byte b)
        {
            byte[,] result = new byte[keys.Length, 4];
            int count = 0;
            foreach (byte k in keys)
            {
                result[count, 0] = k;
                result[count, 1] = r;
                result[count, 2] = g;
                result[count, 3] = b;
                count++;
            }
            return result;
        }

    }
}
