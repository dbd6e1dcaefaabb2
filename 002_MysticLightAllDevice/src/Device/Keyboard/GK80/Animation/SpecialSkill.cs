/*
 * Holds a GK80 flash effect built from two 18-key sets. Step_3 lights both sets in red, and Step_4
 * lights the same 36 rows in white. Step_All plays the white frame and then the red one.
 * Step_All_RGB returns only the combined frame, recoloured to the caller's colour. Rows are {key
 * number, R, G, B}, and Step_RGB keeps the key column while replacing the other three.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice.Device.Keyboard.GK80.Animation
{
    class SpecialSkill
    {
        /// <summary>
        /// Copies step into a new array of the same shape, keeping column 0 and writing r, g, b
        /// into columns 1 to 3 of every row. The input table stays unchanged. A table with fewer
        /// than four columns throws IndexOutOfRangeException, and one with more keeps zeros past
        /// column 3.
        /// </summary>
        public static byte[,] Step_RGB(byte [,] step,byte r,byte g,byte b)
        {
            byte[,] temp = new byte[step.GetLength(0), step.GetLength(1)];

            for(int i=0;i<step.GetLength(0);i++)
            {
                temp[i, 0] = step[i, 0];
                temp[i, 1] = r;
                temp[i, 2] = g;
                temp[i, 3] = b;
            }
            return temp;
        }

        /// <summary>
        /// Returns a one-frame list: Step_3's 36 rows in the caller's colour. For example,
        /// Step_All_RGB(0, 0, 255) gives rows such as {Key_8.Num, 0, 0, 255}. The red stored in
        /// Step_3 itself never reaches the caller through this path.
        /// </summary>
        public static List<byte[,]> Step_All_RGB(byte r,byte g,byte b)
        {
            return (new List<byte[,]>(){Step_RGB(Step_3, r, g, b)} );
        }
        /// <summary>
        /// The first key set, all white. It matches ShieldBreak's Step_2 except for its second and
        /// third entries: Key_24 and Key_32 here, where ShieldBreak has Key_64 and Key_72. The two
        /// sets are not interchangeable.
        /// </summary>
        private static readonly byte[,] Step_1 =
        {
            {Key_8.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_24.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_32.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_31.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_39.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_47.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_46.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_54.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_62.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_61.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_69.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_77.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_76.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_92.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_100.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_59.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_67.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_75.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };

        /// <summary>
        /// The second key set, all white. It matches ShieldBreak's Step_3 key for key.
        /// </summary>
        private static readonly byte[,] Step_2 =
        {
            {Key_144.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_136.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_128.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_119.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_103.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_95.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_70.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_78.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_86.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_45.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_53.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_61.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_28.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_36.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_44.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_3.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_11.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_19.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };

        /// <summary>
        /// Step_1's 18 keys followed by Step_2's 18 keys, all in red (255, 0, 0). Key_61 is in both
        /// halves, so the 36 rows cover 35 distinct keys and Key_61 is written twice.
        /// </summary>
        private static readonly byte[,] Step_3 =
        {
            {Key_8.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_24.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_32.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_31.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_39.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_47.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_46.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_54.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_62.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_61.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_69.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_77.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_76.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_92.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_100.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_59.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_67.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_75.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_144.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_136.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_128.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_119.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_103.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_95.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_70.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_78.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_86.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_45.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_53.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_61.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_28.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_36.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_44.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_3.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_11.Num, byte.MaxValue, byte.MinValue, byte.MinValue},
            {Key_19.Num, byte.MaxValue, byte.MinValue, byte.MinValue}
        };

        /// <summary>
        /// The same 36 rows, in the same order as Step_3, in white. A key added to one of these two
        /// combined frames needs adding to the other too, or the white and red frames will cover
        /// different keys.
        /// </summary>
        private static readonly byte[,] Step_4 =
        {
            {Key_8.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_24.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_32.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_31.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_39.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_47.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_46.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_54.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_62.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_61.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_69.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_77.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_76.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_92.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_100.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_59.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_67.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_75.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_144.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_136.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_128.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_119.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_103.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_95.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_70.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_78.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_86.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_45.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_53.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_61.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_28.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_36.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_44.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_3.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_11.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue},
            {Key_19.Num, byte.MaxValue, byte.MaxValue, byte.MaxValue}
        };

        /// <summary>
        /// Builds a list with Step_4 then Step_3, so the sequence plays white first and red second.
        /// The items are the static arrays themselves, so a caller writing into them alters the
        /// tables for everyone.
        /// </summary>
        public static List<byte[,]> Step_All
        {
            get
            {
                return (new List<byte[,]>(){Step_4,Step_3});
            }
        }
    }
}
