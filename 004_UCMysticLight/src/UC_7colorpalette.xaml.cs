/*
 * A seven-swatch color palette. The constructor paints seven radio buttons in Canvas_Main with
 * named brush resources. Picking a swatch, either by clicking it or by setting
 * GridViewSelectIndex, reaches RadioButton_GridColor_Checked. That handler stores the index and
 * calls UpdateColorView, which copies the swatch's color into the current brush and RGB fields and
 * shows R, G and B in the main window's palette text boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace UC_Mystic_Light
{
    /// <summary>
    /// UC_7ColorPalette.xaml 的互動邏輯
    /// </summary>
    public partial class UC_7ColorPalette : UserControl
    {

        private int iGridViewSelectIndex;
        
        public byte[] Array_CurrentRGB = new byte[3] { 0xFF, 0x00, 0x00 }; //Default Value :Red
        public SolidColorBrush SolidColorBrush_Current = new SolidColorBrush(Colors.Red); //Default Value :Red

        public UC_7ColorPalette()
        {
            InitializeComponent();
            // Child position fixes the color each index selects, from 0 (Red) to 6 (White).
            Canvas_Main.Children[0].SetCurrentValue(BackgroundProperty,FindResource("Red"));
            Canvas_Main.Children[1].SetCurrentValue(BackgroundProperty, FindResource("Yellow"));
            Canvas_Main.Children[2].SetCurrentValue(BackgroundProperty, FindResource("Green"));
            Canvas_Main.Children[3].SetCurrentValue(BackgroundProperty, FindResource("LightBlue"));
            Canvas_Main.Children[4].SetCurrentValue(BackgroundProperty, FindResource("Blue"));
            Canvas_Main.Children[5].SetCurrentValue(BackgroundProperty, FindResource("Purple"));
            Canvas_Main.Children[6].SetCurrentValue(BackgroundProperty, FindResource("White"));
        }


        public int GridViewSelectIndex
        {
            get
            {
                return iGridViewSelectIndex;
            }

            set
            {
                // A negative value keeps the stored index but still re-selects it. A disabled
                // swatch falls back to 0, so setting 3 while child 3 is disabled selects Red.
                if (value >= 0)
                {
                    if (!Canvas_Main.Children[value].IsEnabled)
                    {
                        value = 0;
                    }
                    iGridViewSelectIndex = value;
                }
                // Setting IsChecked to true on an already checked button raises no Checked event,
                // so the event is raised by hand to make UpdateColorView run again.
                if ((Canvas_Main.Children[iGridViewSelectIndex] as RadioButton).IsChecked.Value)
                {
                    (Canvas_Main.Children[iGridViewSelectIndex] as RadioButton).RaiseEvent(new RoutedEventArgs(ToggleButton.CheckedEvent));
                }
                else
                {
                    (Canvas_Main.Children[iGridViewSelectIndex] as RadioButton).IsChecked = true;
                }        
            }
        }
        public void  UpdateColorView()
        {            
            // The swatch's own brush object is kept, and the RGB bytes are read from it.
            SolidColorBrush_Current = Canvas_Main.Children[GridViewSelectIndex].GetValue(BackgroundProperty) as SolidColorBrush;
            Array_CurrentRGB[0] = SolidColorBrush_Current.Color.R;
            Array_CurrentRGB[1] = SolidColorBrush_Current.Color.G;
            Array_CurrentRGB[2] = SolidColorBrush_Current.Color.B;
            MainData.main_window.ColorPalette.Text_ColorR.Text = Array_CurrentRGB[0].ToString();
            MainData.main_window.ColorPalette.Text_ColorG.Text = Array_CurrentRGB[1].ToString();
            MainData.main_window.ColorPalette.Text_ColorB.Text = Array_CurrentRGB[2].ToString();
        }

        private void RadioButton_GridColor_Checked(object sender, RoutedEventArgs e)
        {
            // The swatch index comes from the button's Tag text.
            iGridViewSelectIndex = Int32.Parse((sender as RadioButton).Tag.ToString());
            UpdateColorView();
        }

    }
}
