/*
 * Holds the frames of a spreading animation for the GK80 keyboard. There are eight tables, each
 * with rows of {key number, R, G, B}, ranging from one key in Step_1 to 25 keys in Step_7.
 * Step_All hands out the tables as they are, which are all white. Step_All_RGB recolours copies in
 * order 1 to 8, and Step_All_RGB_Reverse does the same in order 8 to 1. Every row is expected to
 * have exactly four columns, and Step_RGB relies on that layout.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    class Circle
    {
        /// <summary>
        /// Builds a new array with the same shape as step. Column 0 of each row keeps the key
        /// number, and r, g, b are written into columns 1 to 3; the source table is not changed.
        /// For example, Step_RGB(Step_2, 255, 0, 0) returns six rows such as {Key_79.Num, 255, 0,
        /// 0}. A table with fewer than four columns makes the writes throw
        /// IndexOutOfRangeException, and any columns past the fourth stay 0.
        /// </summary>
        public static byte[,] Step_RGB(byte[,] step, byte r, byte g, byte b)
        {
            byte[,] temp = new byte[step.GetLength(0), step.GetLength(1)];

            for (int i = 0; i < step.GetLength(0); i++)
            {
                temp[i, 0] = step[i, 0];
                temp[i, 1] = r;
                temp[i, 2] = g;
                temp[i, 3] = b;
            }
            return temp;
        }

        /// <summary>
        /// Each call builds eight fresh arrays, so a caller may change the result without touching
        /// the shared tables. List index n holds Step_(n+1).
        /// </summary>
        public static List<byte[,]> Step_All_RGB(byte r, byte g, byte b)
        {
            return (new List<byte[,]>() 
                            { Step_RGB(Step_1, r, g, b), 
                              Step_RGB(Step_2, r, g, b),
                              Step_RGB(Step_3, r, g, b),
                              Step_RGB(Step_4, r, g, b),
                              Step_RGB(Step_5, r, g, b),
                              Step_RGB(Step_6, r, g, b),
                              Step_RGB(Step_7, r, g, b),
                              Step_RGB(Step_8, r, g, b)});
        }

        /// <summary>
        /// Same eight recoloured frames as Step_All_RGB, in the opposite order: index 0 is Step_8
        /// and index 7 is the single-key Step_1.
        /// </summary>
        public static List<byte[,]> Step_All_RGB_Reverse(byte r, byte g, byte b)
        {
            return (new List<byte[,]>()
                            {Step_RGB(Step_8, r, g, b),
                                Step_RGB(Step_7, r, g, b),
                                Step_RGB(Step_6, r, g, b),
                                Step_RGB(Step_5, r, g, b),
                                Step_RGB(Step_4, r, g, b),
                                Step_RGB(Step_3, r, g, b),
                                Step_RGB(Step_2, r, g, b),
                                Step_RGB(Step_1, r, g, b)});
        }
        /// <summary>
        /// The starting frame is one white key. Column 0 comes from the Key_N.Num constants, which
        /// must fit in a byte for this initializer to compile.
        /// </summary>
        public static readonly byte[,] Step_1 =
        {
            {Key_78.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };

        /// <summary>
        /// Six keys whose names run 79, 87, 86, 77, 69 and 70, each differing from 78 by 1, 8 or 9.
        /// </summary>
        public static readonly byte[,] Step_2 =
        {
            {Key_79.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_87.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_86.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_77.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_69.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_70.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };

        /// <summary>
        /// Eleven keys. Frame sizes in order are 1, 6, 11, 11, 18, 19, 25 and 13 rows, so the
        /// tables are not equal in length.
        /// </summary>
        public static readonly byte[,] Step_3 =
        {
            {Key_72.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_80.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_95.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_94.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_85.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_84.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_76.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_68.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_61.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_62.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_71.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };
        /// <summary>
        /// Eleven keys, the same count as Step_3 but with no key shared with it.
        /// </summary>
        public static readonly byte[,] Step_4 =
        {
            {Key_96.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_103.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_102.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_93.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_92.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_83.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_60.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_53.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_54.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_63.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_64.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };
        /// <summary>
        /// Eighteen keys, all white like every other table here; colour comes only from Step_RGB.
        /// </summary>
        public static readonly byte[,] Step_5 =
        {
            {Key_104.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_112.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_119.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_110.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_109.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_100.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_99.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_91.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_51.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_52.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_44.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_45.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_37.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_46.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_38.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_47.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_55.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_56.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };
        /// <summary>
        /// Nineteen keys.
        /// </summary>
        public static readonly byte[,] Step_6 =
        {
            {Key_120.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_128.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_127.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_135.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_89.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_90.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_108.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_107.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_59.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_36.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_28.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_29.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_21.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_30.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_22.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_39.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_31.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_48.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_40.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };
        /// <summary>
        /// The largest frame, with 25 rows.
        /// </summary>
        public static readonly byte[,] Step_7 =
        {
            {Key_136.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_144.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_143.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_114.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_105.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_113.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_121.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_117.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_125.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_116.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_124.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_67.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_75.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_19.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_11.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_20.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_4.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_13.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_5.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_14.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_6.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_23.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_15.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_32.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_24.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };
        /// <summary>
        /// Thirteen rows but only twelve distinct keys. Key_137 is listed twice, so a consumer that
        /// writes one colour per row sets that key twice with the same colour.
        /// </summary>
        public static readonly byte[,] Step_8 =
        {
            {Key_122.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_130.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_138.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_129.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_137.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_133.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_132.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_141.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_139.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_137.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_3.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_7.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_8.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };
        /// <summary>
        /// Builds a new list on every get, but its items are the static arrays themselves, not
        /// copies. readonly only stops the fields from being reassigned. Writing into an item, for
        /// example Step_All[0][0, 1] = 0, therefore changes Step_1 for every later caller. Use
        /// Step_All_RGB when a different colour is wanted.
        /// </summary>
        public static List<byte[,]> Step_All
        {
            get
            {
                return (new List<byte[,]>(){Step_1,Step_2,Step_3,Step_4,Step_5,Step_6,Step_7,Step_8});
            }
        }
    }
}
