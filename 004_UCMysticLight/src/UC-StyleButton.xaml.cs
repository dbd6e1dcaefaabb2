/*
 * Draws one selectable style tile: an 80-by-80 icon centred above a 360-by-80 background strip,
 * with the style name in a label. The constructor loads three shared background images and two
 * style-specific icon images once. The event handlers and SetState then swap these sources by
 * StyleName's checked state. Checked shows the down images and red text, unchecked the default
 * images and white text, and hovering only changes the background to its over image. A click sets
 * the checked state, while SetState repaints without changing it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UC_Mystic_Light
{
    public partial class UserControl_StyleBTN : UserControl
    {
        private Image bg = new Image();
        private Image Icon = new Image();
        private ImageSource BG_SourceDefault;
        private ImageSource BG_SourceOver;
        private ImageSource BG_SourceDown;
        private ImageSource Icon_SourceDefault;
        private ImageSource Icon_SourceDown;

        public UserControl_StyleBTN(string style_name, int index)
        {
            InitializeComponent();

            BG_SourceDefault = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_default.png"));
            BG_SourceOver = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_over.png"));
            BG_SourceDown = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_down.png"));
            // Icon paths are built from style_name, e.g. a style_name of Wave gives Wave.png and
            // Wave_down.png. A load failure is swallowed, leaving the failed source and any after
            // it null, so the icon shows nothing and the tile still builds.
            try
            {
                Icon_SourceDefault = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/" + style_name + ".png"));
                Icon_SourceDown = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/" + style_name + "_down.png"));
            }
            catch
            {

            }

            Icon.Width = 80;
            Icon.Height = 80;
            Icon.Source = Icon_SourceDefault;
            main_canvas.Children.Add(Icon);
            // Left 140 centres the 80-wide icon over the 360-wide background: (360 - 80) / 2 =
            // 140.
            Canvas.SetLeft(Icon, 140);
            Canvas.SetTop(Icon, 0);


            bg.Width = 360;
            bg.Height = 80;
            bg.Source = BG_SourceDefault;
            main_canvas.Children.Add(bg);
            Canvas.SetLeft(bg, 0);
            // Top 80 puts the background directly under the icon, which spans rows 0 to 80, so the
            // two never overlap.
            Canvas.SetTop(bg, 80);


            string str = style_name;
            lblName.Text = str;
            lblName.FontFamily = new System.Windows.Media.FontFamily("Arial");
            lblName.FontSize = 28;
            lblName.Foreground = System.Windows.Media.Brushes.White;
            lblName.TextWrapping = TextWrapping.Wrap;
            // BlockLineHeight with LineHeight equal to the font size makes every wrapped line
            // exactly 28 units tall.
            lblName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            lblName.LineHeight = 28;
            StyleName.Content = str;
            // The index is kept as text in Tag, e.g. 4 becomes "4".
            StyleName.Tag = index.ToString();
        }
        /// <summary>
        /// IsChecked.Value throws if the checked state is null, so this and the other handlers need
        /// StyleName to stay two-state.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            if (StyleName.IsChecked.Value)
            {
                bg.Source = BG_SourceDown;
                Icon.Source = Icon_SourceDown;
                lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                Icon.Source = Icon_SourceDefault;
                lblName.Foreground = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Only the background shows the hover; icon and text still follow the checked state, so a
        /// hovered selected tile keeps its down icon and red name.
        /// </summary>
        private void UserControl_MouseEnter_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bg.Source = BG_SourceOver;
            Icon.Source = StyleName.IsChecked.Value ? Icon_SourceDown : Icon_SourceDefault;
            lblName.Foreground = StyleName.IsChecked.Value ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36)) : System.Windows.Media.Brushes.White;
        }

        private void UserControl_MouseLeave_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (StyleName.IsChecked.Value)
            {
                bg.Source = BG_SourceDown;
                Icon.Source = Icon_SourceDown;
                lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                Icon.Source = Icon_SourceDefault;
                lblName.Foreground = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// A click only ever sets the checked state to true, so clicking a selected tile leaves it
        /// selected.
        /// </summary>
        private void UserControl_MouseLeftButtonUp_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            StyleName.IsChecked = true;
            bg.Source = BG_SourceDown;
            Icon.Source = Icon_SourceDown;
            lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
        }

        /// <summary>
        /// Repaints only the images and text colour and leaves StyleName.IsChecked as it is. The
        /// next Loaded or MouseLeave repaints from the checked state and can undo what this drew.
        /// </summary>
        public void SetState(bool state)
        {
            if (state)
            {
                bg.Source = BG_SourceDown;
                Icon.Source = Icon_SourceDown;
                lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                Icon.Source = Icon_SourceDefault;
                lblName.Foreground = System.Windows.Media.Brushes.White;
            }
        }

    }
}
