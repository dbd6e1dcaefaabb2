/*
 * Defines a fixed three-frame GK80 animation: a 16-key red frame followed by two 18-key white
 * frames, with each row laid out as {key number, R, G, B}. There is no recolouring helper here.
 * Colours come only from the Color1 and Color2 constants, and changing a constant changes every
 * row that uses it.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    class ShieldBreak
    {
        /// <summary>
        /// Color1 is full red (255, 0, 0), used only by Step_1.
        /// </summary>
        const byte Color1_R = byte.MaxValue;
        const byte Color1_G = 0;
        const byte Color1_B = 0;
        /// <summary>
        /// Color2 is white (255, 255, 255), used by Step_2 and Step_3.
        /// </summary>
        const byte Color2_R = byte.MaxValue;
        const byte Color2_G = byte.MaxValue;
        const byte Color2_B = byte.MaxValue;

        private static readonly byte[,] Step_1 =
        {
            {Key_64.Num, Color1_R, Color1_G, Color1_B},
            {Key_72.Num, Color1_R, Color1_G, Color1_B},
            {Key_55.Num, Color1_R, Color1_G, Color1_B},
            {Key_63.Num, Color1_R, Color1_G, Color1_B},
            {Key_71.Num, Color1_R, Color1_G, Color1_B},
            {Key_79.Num, Color1_R, Color1_G, Color1_B},
            {Key_87.Num, Color1_R, Color1_G, Color1_B},
            {Key_54.Num, Color1_R, Color1_G, Color1_B},
            {Key_62.Num, Color1_R, Color1_G, Color1_B},
            {Key_70.Num, Color1_R, Color1_G, Color1_B},
            {Key_78.Num, Color1_R, Color1_G, Color1_B},
            {Key_53.Num, Color1_R, Color1_G, Color1_B},
            {Key_61.Num, Color1_R, Color1_G, Color1_B},
            {Key_69.Num, Color1_R, Color1_G, Color1_B},
            {Key_68.Num, Color1_R, Color1_G, Color1_B},
            {Key_60.Num, Color1_R, Color1_G, Color1_B}
        };

        /// <summary>
        /// Shares Key_64, Key_72, Key_54, Key_62, Key_61 and Key_69 with Step_1. Those keys are red
        /// in Step_1 and white in this frame.
        /// </summary>
        private static readonly byte[,] Step_2 =
        {
            {Key_8.Num, Color2_R, Color2_G, Color2_B},
            {Key_64.Num, Color2_R, Color2_G, Color2_B},
            {Key_72.Num, Color2_R, Color2_G, Color2_B},
            {Key_31.Num, Color2_R, Color2_G, Color2_B},
            {Key_39.Num, Color2_R, Color2_G, Color2_B},
            {Key_47.Num, Color2_R, Color2_G, Color2_B},
            {Key_46.Num, Color2_R, Color2_G, Color2_B},
            {Key_54.Num, Color2_R, Color2_G, Color2_B},
            {Key_62.Num, Color2_R, Color2_G, Color2_B},
            {Key_61.Num, Color2_R, Color2_G, Color2_B},
            {Key_69.Num, Color2_R, Color2_G, Color2_B},
            {Key_77.Num, Color2_R, Color2_G, Color2_B},
            {Key_76.Num, Color2_R, Color2_G, Color2_B},
            {Key_92.Num, Color2_R, Color2_G, Color2_B},
            {Key_100.Num, Color2_R, Color2_G, Color2_B},
            {Key_59.Num, Color2_R, Color2_G, Color2_B},
            {Key_67.Num, Color2_R, Color2_G, Color2_B},
            {Key_75.Num, Color2_R, Color2_G, Color2_B}
            };

        /// <summary>
        /// Same keys, in the same order, as SpecialSkill's Step_2. Key_61 appears in all three
        /// frames of this class.
        /// </summary>
        private static readonly byte[,] Step_3 =
        {
            {Key_144.Num, Color2_R, Color2_G, Color2_B},
            {Key_136.Num, Color2_R, Color2_G, Color2_B},
            {Key_128.Num, Color2_R, Color2_G, Color2_B},
            {Key_119.Num, Color2_R, Color2_G, Color2_B},
            {Key_103.Num, Color2_R, Color2_G, Color2_B},
            {Key_95.Num, Color2_R, Color2_G, Color2_B},
            {Key_70.Num, Color2_R, Color2_G, Color2_B},
            {Key_78.Num, Color2_R, Color2_G, Color2_B},
            {Key_86.Num, Color2_R, Color2_G, Color2_B},
            {Key_45.Num, Color2_R, Color2_G, Color2_B},
            {Key_53.Num, Color2_R, Color2_G, Color2_B},
            {Key_61.Num, Color2_R, Color2_G, Color2_B},
            {Key_28.Num, Color2_R, Color2_G, Color2_B},
            {Key_36.Num, Color2_R, Color2_G, Color2_B},
            {Key_44.Num, Color2_R, Color2_G, Color2_B},
            {Key_3.Num, Color2_R, Color2_G, Color2_B},
            {Key_11.Num, Color2_R, Color2_G, Color2_B},
            {Key_19.Num, Color2_R, Color2_G, Color2_B}
        };

        /// <summary>
        /// Builds a new list on each get, holding the private arrays themselves in order Step_1,
        /// Step_2, Step_3. Writing into an item changes the shared table for every later caller.
        /// </summary>
        public static List<byte[,]> Step_All
        {
            get
            {
                return (new List<byte[,]>(){Step_1,Step_2,Step_3});
            }
        }
    }
}
