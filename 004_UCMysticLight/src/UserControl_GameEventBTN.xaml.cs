/*
 * Renders one lighting-effect choice as an 80 by 80 icon above a 360 by 80 background, with the
 * label lblName and toggle StyleName coming from the XAML. The constructor loads the three
 * background images and two icon images once, and the handlers only swap among those cached
 * sources. Checked state lives in StyleName: load, hover and leave repaint from it, a click only
 * ever checks it, and SetState repaints without changing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;


namespace UC_Mystic_Light
{
    /// <summary>
    /// UserControl_GameEventBTN.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl_GameEventBTN : UserControl
    {
        private Image bg = new Image();
        private Image Icon = new Image();

        /// <summary>
        /// Cached background images for the unchecked, hovered and checked looks; every handler
        /// picks one of these.
        /// </summary>
        ImageSource BG_SourceDefault;
        ImageSource BG_SourceOver;
        ImageSource BG_SourceDown;

        /// <summary>
        /// Icon images named after style_name; either stays null if its load throws in the
        /// constructor.
        /// </summary>
        ImageSource Icon_SourceDefault;
        ImageSource Icon_SourceDown;


        public UserControl_GameEventBTN(string style_name, int index)
        {
            InitializeComponent();

            BG_SourceDefault = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_default.png"));
            BG_SourceOver = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_over.png"));
            BG_SourceDown = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_down.png"));
            // The icons are named after the style, as for the style buttons. One that fails to
            // load stays null and draws nothing in that state.
            try
            {
                Icon_SourceDefault = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/" + style_name + ".png"));
                Icon_SourceDown = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/" + style_name + "_down.png"));
            }
            catch
            {
            }

            // The icon is centred over the 360-wide background: 140 plus half of 80 is 180, which
            // is half of 360.
            Icon.Width = 80;
            Icon.Height = 80;
            Icon.Source = Icon_SourceDefault;
            main_canvas.Children.Add(Icon);
            Canvas.SetLeft(Icon, 140);
            Canvas.SetTop(Icon, 0);

            bg.Width = 360;
            bg.Height = 80;
            bg.Source = BG_SourceDefault;
            main_canvas.Children.Add(bg);
            Canvas.SetLeft(bg, 0);
            // The background starts at 80, directly below the 80-high icon.
            Canvas.SetTop(bg, 80);
            string name = style_name;
            lblName.Text = name;
            lblName.FontFamily = new FontFamily("Arial");
            lblName.FontSize = 28;
            lblName.Foreground = Brushes.White;

            lblName.TextWrapping = TextWrapping.Wrap;
            lblName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            lblName.LineHeight = 28;

            this.StyleName.Content = name;
            // Tag carries the index as text; it is the only place the index argument is kept.
            this.StyleName.Tag = index.ToString();
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            if (this.StyleName.IsChecked.Value)
            {
                bg.Source = BG_SourceDown;
                Icon.Source = Icon_SourceDown;
                lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                Icon.Source = Icon_SourceDefault;
                lblName.Foreground = Brushes.White;
            }
        }

        private void UserControl_MouseEnter_1(object sender, MouseEventArgs e)
        {
            bg.Source = BG_SourceOver;
            // Hover swaps only the background; icon and label still follow the checked state.
            Icon.Source = this.StyleName.IsChecked.Value ? Icon_SourceDown : Icon_SourceDefault;
            lblName.Foreground = this.StyleName.IsChecked.Value ? new SolidColorBrush(Color.FromRgb(237, 28, 36)) : Brushes.White;

        }

        private void UserControl_MouseLeave_1(object sender, MouseEventArgs e)
        {
            if (this.StyleName.IsChecked.Value)
            {
                bg.Source = BG_SourceDown;
                Icon.Source = Icon_SourceDown;
                lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                Icon.Source = Icon_SourceDefault;
                lblName.Foreground = Brushes.White;
            }
        }

        private void UserControl_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            // Only ever checks; after a click, SetState(false) repaints the button as unchecked
            // while IsChecked stays true, and the next leave repaints it checked again.
            this.StyleName.IsChecked = true;
            bg.Source = BG_SourceDown;
            Icon.Source = Icon_SourceDown;
            lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));

        }

        public void SetState(bool state)
        {
            if (state)
            {
                bg.Source = BG_SourceDown;
                Icon.Source = Icon_SourceDown;
                lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                Icon.Source = Icon_SourceDefault;
                lblName.Foreground = Brushes.White;
            }
        }
    }
}
