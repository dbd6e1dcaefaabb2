/*
 * Shows one game tile keyed by an application token, with the game's picture as the canvas
 * background and an overlay image that changes on hover and press. When the token matches an entry
 * in MainData.lightobjEx_list, a sync checkbox is added whose state starts from that entry's
 * option.vfx_on and writes back to it, posting each change through
 * MainData.main_window.PostLightObj with the token.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace UC_Mystic_Light
{
    /// <summary>
    /// UserControl_GameImage.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl_GameImage : UserControl
    {
        private Image bg = new Image();
        ImageSource BG_Source;
        ImageSource BG_SourceDefault;
        ImageSource BG_SourceOver;
        ImageSource BG_SourceDown;
        public string Game_Token = "";
        public CheckBox SyncCheck = new CheckBox();

        /// <summary>
        /// Index of the matching entry in MainData.lightobjEx_list, or -1 when the token has none;
        /// the sync checkbox is added and its handlers attached only when a match is found.
        /// </summary>
        int iCurrentToken = -1;

        public UserControl_GameImage(string token)
        {
            InitializeComponent();

            Game_Token = token;

            // The scan has no break, so with duplicate tokens the last match wins.
            for (int i = 0; i < MainData.lightobjEx_list.Count; i++)
            {
                if (Game_Token == MainData.lightobjEx_list[i].application_token)
                {
                    iCurrentToken = i;
                }
            }

            bg = new Image();
            bg.Width = 410;
            bg.Height = 240;
            bg.Source = BG_SourceDefault;
            main_canvas.Children.Add(bg);
            Canvas.SetLeft(bg, 0);
            Canvas.SetTop(bg, 0);

            if (iCurrentToken > -1)
            {
                SyncCheck.Width = 64;
                SyncCheck.Height = 64;
                SyncCheck.Style = (Style)this.FindResource("Style_Button_Sync");
                // Set before Checked and Unchecked are subscribed, so restoring vfx_on does not
                // post the same value back.
                SyncCheck.IsChecked = MainData.lightobjEx_list[iCurrentToken].option.vfx_on;
                SyncCheck.Checked += SyncCheck_Checked;
                SyncCheck.Unchecked += SyncCheck_Unchecked;
                // Added after bg, so the checkbox draws over the overlay at the top right: 332
                // plus 64 ends at 396 of the 410-wide tile.
                main_canvas.Children.Add(SyncCheck);    
                Canvas.SetLeft(SyncCheck, 332);
                Canvas.SetTop(SyncCheck, 14);
            }

            try
            {
                BG_Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/Games/" + token + ".png"));
                BG_SourceOver = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/game_over.png"));
                BG_SourceDown = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/game_down.png"));
            }
            catch
            {
                // If any of the three loads throws, all three fall back to the placeholder image
                // and the sync checkbox is hidden, even when its entry exists.
                BG_Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/no game.png"));
                BG_SourceOver = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/no game.png"));
                BG_SourceDown = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/Ambient/no game.png"));
                SyncCheck.Visibility = System.Windows.Visibility.Hidden;
            }

            ImageBrush Brush_BG = new ImageBrush();
            Brush_BG.ImageSource = BG_Source;
            // The game picture goes on the canvas background, so the bg overlay can change state
            // without replacing it.
            this.main_canvas.Background = Brush_BG;
        }

        private void SyncCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            // iCurrentToken is a valid index here because these handlers are only attached when a
            // matching entry was found.
            MainData.lightobjEx_list[iCurrentToken].option.vfx_on = false;
            MainData.main_window.PostLightObj(Game_Token);
        }

        private void SyncCheck_Checked(object sender, RoutedEventArgs e)
        {
            MainData.lightobjEx_list[iCurrentToken].option.vfx_on = true;
            MainData.main_window.PostLightObj(Game_Token);
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            bg.Source = BG_SourceDefault;
        }

        private void UserControl_MouseEnter_1(object sender, MouseEventArgs e)
        {
            bg.Source = BG_SourceOver;
        }

        private void UserControl_MouseLeave_1(object sender, MouseEventArgs e)
        {
            bg.Source = BG_SourceDefault;
        }

        private void UserControl_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            bg.Source = BG_SourceDown;
        }
    }
}
