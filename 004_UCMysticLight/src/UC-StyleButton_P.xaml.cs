/*
 * Draws one selectable style tile whose name text is looked up as a resource rather than shown
 * raw. An 80-by-80 icon sits at left 50, partly overlapping a 360-by-80 background strip. The
 * constructor loads three shared background images and two style-specific icon images. The
 * handlers and SetState then swap these by StyleName's checked state: down images and red text
 * when checked, default images and white text otherwise, and the over background while hovered. A
 * click sets the checked state, while SetState repaints without changing it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UC_Mystic_Light
{
    public partial class UserControl_StyleBTN_P : UserControl
    {
        private Image bg = new Image();
        private Image Icon = new Image();
        private ImageSource BG_SourceDefault;
        private ImageSource BG_SourceOver;
        private ImageSource BG_SourceDown;
        private ImageSource Icon_SourceDefault;
        private ImageSource Icon_SourceDown;

        public UserControl_StyleBTN_P(string style_name, int index)
        {
            InitializeComponent();

            BG_SourceDefault = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_default.png"));
            BG_SourceOver = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_over.png"));
            BG_SourceDown = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/StyleZone/ledeffect_down.png"));
            // Icon paths come from style_name, e.g. Wave gives Wave.png and Wave_down.png. Any
            // failure is swallowed, leaving the failed source and any after it null, so the icon
            // is simply blank.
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
            Canvas.SetLeft(Icon, 50);
            Canvas.SetTop(Icon, 0);


            bg.Width = 360;
            bg.Height = 80;
            bg.Source = BG_SourceDefault;
            main_canvas.Children.Add(bg);
            Canvas.SetLeft(bg, 0);
            // The icon spans rows 0 to 80 and the background rows 36 to 116. The background is
            // added later, so it draws over the icon where they overlap, in rows 36 to 80.
            Canvas.SetTop(bg, 36);


            // The key is "StringStyle" plus the style name. TryFindResource returns null when the
            // key is not found, leaving the label and content empty; a found resource that is not
            // a string makes the cast throw.
            string Lang_str_Style = (string)MainData.main_entry.TryFindResource("StringStyle" + style_name);
            lblName.Text = Lang_str_Style;
            lblName.FontFamily = new System.Windows.Media.FontFamily("Arial");
            lblName.FontSize = 28;
            lblName.Foreground = System.Windows.Media.Brushes.White;
            lblName.TextWrapping = TextWrapping.Wrap;
            // BlockLineHeight with LineHeight 28 gives each wrapped line exactly the font size in
            // height.
            lblName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            lblName.LineHeight = 28;
            StyleName.Content = Lang_str_Style;
            // The index is kept as text, e.g. 4 becomes "4".
            StyleName.Tag = index.ToString();
        }
        /// <summary>
        /// IsChecked.Value throws if the checked state is null, so StyleName has to stay two-state
        /// for every handler here.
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
        /// Hovering changes only the background; icon and text colour still follow the checked
        /// state.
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
        /// A click can only select, never deselect.
        /// </summary>
        private void UserControl_MouseLeftButtonUp_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            StyleName.IsChecked = true;
            bg.Source = BG_SourceDown;
            Icon.Source = Icon_SourceDown;
            lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
        }

        /// <summary>
        /// Changes the look only; StyleName.IsChecked is untouched, so a later Loaded or MouseLeave
        /// repaints from the checked state instead.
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
