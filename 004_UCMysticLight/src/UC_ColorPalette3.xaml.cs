using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace UC_Mystic_Light
{
    /// <summary>
    /// The colour palette beside UC_7ColorPalette: four colour blocks (0-3), a rainbow block (4)
    /// and the R, G, B boxes that hold the current colour. Focusing a colour block (a click, or
    /// ColorBlockFocus) puts its colour in the boxes; while a colour block has the focus, typing
    /// in the boxes recolours it. -1 means no block has the focus.
    /// </summary>
    public partial class UC_ColorPalette3 : UserControl
    {
        private int iColorBlockFocus = -1;
        // True while the palette itself fills the boxes, so no block is recoloured by it.
        private bool bFillingBoxes = false;

        public Path[] Array_PathBlock;

        public UC_ColorPalette3()
        {
            InitializeComponent();
            Array_PathBlock = new Path[] { PathBlock0, PathBlock1, PathBlock2, PathBlock3, PathBlock4 };
        }

        public int ColorBlockFocus
        {
            get
            {
                return iColorBlockFocus;
            }

            set
            {
                iColorBlockFocus = value;
                if (value >= 0 && value < 4)
                {
                    Color color = (Array_PathBlock[value].Fill as SolidColorBrush).Color;
                    FillBoxes(color.R, color.G, color.B);
                }
            }
        }

        /// <summary>The colour in the R, G, B boxes; a box that does not hold 0-255 counts as 0.</summary>
        public byte[] GetCurrentRGB
        {
            get
            {
                return new byte[] { BoxValue(Text_ColorR), BoxValue(Text_ColorG), BoxValue(Text_ColorB) };
            }
        }

        /// <summary>Colours the four colour blocks (blocks[0..3], {R, G, B} each) and puts current in the boxes.</summary>
        public void InitBlockColor(byte[][] blocks, byte[] current)
        {
            for (int i = 0; i < 4 && i < blocks.Length; i++)
            {
                Array_PathBlock[i].Fill = new SolidColorBrush(Color.FromRgb(blocks[i][0], blocks[i][1], blocks[i][2]));
            }
            FillBoxes(current[0], current[1], current[2]);
        }

        public void SetSelectionEnable(int block, bool enable)
        {
            Array_PathBlock[block].IsEnabled = enable;
            Array_PathBlock[block].Opacity = enable ? 1.0 : 0.3;
            if (!enable && iColorBlockFocus == block)
            {
                iColorBlockFocus = -1;
            }
        }

        private void FillBoxes(byte r, byte g, byte b)
        {
            bFillingBoxes = true;
            Text_ColorR.Text = r.ToString();
            Text_ColorG.Text = g.ToString();
            Text_ColorB.Text = b.ToString();
            bFillingBoxes = false;
        }

        private static byte BoxValue(TextBox box)
        {
            byte value;
            return byte.TryParse(box.Text, out value) ? value : (byte)0;
        }

        private void PathBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ColorBlockFocus = Convert.ToInt32((sender as Path).Tag);
        }

        private void Text_Color_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Array_PathBlock is set after InitializeComponent, which already fills the boxes.
            if (Array_PathBlock != null && !bFillingBoxes && iColorBlockFocus >= 0 && iColorBlockFocus < 4)
            {
                byte[] rgb = GetCurrentRGB;
                Array_PathBlock[iColorBlockFocus].Fill = new SolidColorBrush(Color.FromRgb(rgb[0], rgb[1], rgb[2]));
            }
        }
    }
}
