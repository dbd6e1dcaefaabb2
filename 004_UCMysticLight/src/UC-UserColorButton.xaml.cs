/*
 * Draws one colour-profile tile: a 64-pixel circle over a 455-by-76 background strip, with a name
 * label. The circle is filled with a gradient from white to a profile's first display colour. The
 * constructor finds the application entry whose token matches, takes its index-th event, and reads
 * the first colour of that event's profileIndex-th colour list. The handlers and SetState then
 * follow StyleName's checked state: down background and red text when checked, default background
 * and white text otherwise, and the over background while hovered. Unlike the style tiles, there
 * is no icon image to swap.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UC_Mystic_Light
{
    public partial class UserControl_ProfileColorBTN : UserControl
    {
        private Image bg = new Image();
        private ImageSource BG_SourceDefault;
        private ImageSource BG_SourceOver;
        private ImageSource BG_SourceDown;
        System.Windows.Shapes.Ellipse Icon = new System.Windows.Shapes.Ellipse();

        public UserControl_ProfileColorBTN(string token, string style_name, int index, int profileIndex)
        {
            InitializeComponent();

            BG_SourceDefault = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/profile_default.png"));
            BG_SourceOver = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/profile_over.png"));
            BG_SourceDown = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/profile_down.png"));

            int gameIndex = -1;
            // Scans the whole list and keeps the last matching token. With no match, gameIndex
            // stays -1 and the lookups below fail.
            for (int i = 0; i < MainData.lightobjEx_list.Count; i++)
            {
                if (token == MainData.lightobjEx_list[i].application_token)
                {
                    gameIndex = i;
                }
            }

            // ElementAt reads events by position, so index counts entries in enumeration order.
            // colors_display[profileIndex][0] is the first colour of the chosen profile, and the
            // same chain is walked again for g and b.
            byte r = MainData.lightobjEx_list[gameIndex].events.ElementAt(index).Value.vfx_infos.colors_display[profileIndex][0].r;
            byte g = MainData.lightobjEx_list[gameIndex].events.ElementAt(index).Value.vfx_infos.colors_display[profileIndex][0].g;
            byte b = MainData.lightobjEx_list[gameIndex].events.ElementAt(index).Value.vfx_infos.colors_display[profileIndex][0].b;


            Icon.Height = 64;
            Icon.Width = 64;
            // The gradient runs from opaque white at the top-left (0,0) to the profile colour at
            // the bottom-right (1,1), e.g. r=255, g=0, b=0 fades from white to red.
            System.Windows.Media.LinearGradientBrush br = new System.Windows.Media.LinearGradientBrush(
                                        System.Windows.Media.Color.FromArgb(255, 255, 255, 255),
                                        System.Windows.Media.Color.FromArgb(255, r, g, b),
                                        new System.Windows.Point(0, 0),
                                        new System.Windows.Point(1, 1));
            Icon.Stroke = System.Windows.Media.Brushes.Transparent;
            Icon.Fill = br;
            main_canvas.Children.Add(Icon);
            Canvas.SetLeft(Icon, 79);
            // The circle spans rows 60 to 124 and the background rows 74 to 150. The background is
            // added later, so it draws over the circle where they overlap, in rows 74 to 124.
            Canvas.SetTop(Icon, 60);


            bg.Width = 455;
            bg.Height = 76;
            bg.Source = BG_SourceDefault;
            main_canvas.Children.Add(bg);
            Canvas.SetLeft(bg, 0);
            Canvas.SetTop(bg, 74);


            lblName.Text = style_name;
            lblName.FontFamily = new FontFamily("Arial");
            lblName.FontSize = 28;
            lblName.Foreground = System.Windows.Media.Brushes.White;
            lblName.TextWrapping = TextWrapping.Wrap;
            lblName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            lblName.LineHeight = 28;
            StyleName.Content = style_name;
            // Tag carries both indices, e.g. event 2 and profile 1 give "2,1".
            StyleName.Tag = index.ToString() + "," + profileIndex.ToString();
        }
        /// <summary>
        /// IsChecked.Value throws if the checked state is null, so StyleName must stay two-state
        /// for all these handlers.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            if (StyleName.IsChecked.Value)
            {
                bg.Source = BG_SourceDown;
                lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                lblName.Foreground = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Hovering swaps only the background; the text colour keeps following the checked state.
        /// </summary>
        private void UserControl_MouseEnter_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bg.Source = BG_SourceOver;
            lblName.Foreground = StyleName.IsChecked.Value ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36)) : System.Windows.Media.Brushes.White;
        }

        private void UserControl_MouseLeave_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (StyleName.IsChecked.Value)
            {
                bg.Source = BG_SourceDown;
                lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                lblName.Foreground = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// A click can only select, so clicking a selected tile keeps it selected.
        /// </summary>
        private void UserControl_MouseLeftButtonUp_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            StyleName.IsChecked = true;
            bg.Source = BG_SourceDown;
            lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
        }

        /// <summary>
        /// Repaints background and text only; StyleName.IsChecked is unchanged, so the next Loaded
        /// or MouseLeave restores the look from the checked state.
        /// </summary>
        public void SetState(bool state)
        {
            if (state)
            {
                bg.Source = BG_SourceDown;
                lblName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = BG_SourceDefault;
                lblName.Foreground = System.Windows.Media.Brushes.White;
            }
        }
    }
}
