/*
 * Lays out game tiles in a fixed grid of two rows by three columns on the main canvas. It adds one
 * tile per entry in MainData.lightobjEx_list, built from that entry's application_token, then
 * fills any remaining slots up to six with placeholders that have an empty token. Only the real
 * tiles react to clicks; a click hands the tile's Game_Token to the main window's SetTabPage.
 * list_game holds every tile in slot order.
 */
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.Serialization.Json;
using System.Management; 
using Microsoft.Win32; 
using System.Data.SqlTypes;
using MLModule;
using System.Security.Policy;
using System.Drawing.Text;
using Microsoft.Win32.SafeHandles;
using System.Windows.Markup;

namespace UC_Mystic_Light.UC_TabPages
{
    /// <summary>
    /// UC_Panel_GameMode.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Panel_GameMode : UserControl
    {
        public UC_Panel_GameMode()
        {
            InitializeComponent();

            int index = -1;
            UserControl_GameImage wGameImage; 
            // Tiles follow list order; index ends at the last filled slot, or stays -1 when the
            // list is empty, so placeholders then fill all six slots.
            for (int i = 0; i < MainData.lightobjEx_list.Count; i++)
            {
                index = i;
                wGameImage = new UserControl_GameImage(MainData.lightobjEx_list[i].application_token);
                wGameImage.Width = 410;
                wGameImage.Height = 240;
                wGameImage.MouseLeftButtonUp += UC_GI_MouseLeftButtonUp;
                this.list_game.Add(wGameImage);

                main.Children.Add(wGameImage);
                // Slots 0 to 2 form the top row at y 50 and slots 3 to 5 the bottom row at y 386,
                // spaced 503 apart from x 223. For example, slot 4 sits at (726, 386).
                if (i >= 0 && i < 3)
                {
                    Canvas.SetLeft(wGameImage, 223 + i * 503);
                    Canvas.SetTop(wGameImage, 50);
                }
                else
                {
                    Canvas.SetLeft(wGameImage, 223 + ((i - 3) * 503));
                    Canvas.SetTop(wGameImage, 386);
                }
            }
            // Starts right after the last real tile; placeholders get no click handler.
            for (int i = index + 1; i < 6; i++)
            {
                wGameImage = new UserControl_GameImage("");
                wGameImage.Width = 410;
                wGameImage.Height = 240;
                
                this.list_game.Add(wGameImage);

                main.Children.Add(wGameImage);
                if (i >= 0 && i < 3)
                {
                    Canvas.SetLeft(wGameImage, 223 + i * 503);
                    Canvas.SetTop(wGameImage, 50);
                }
                else
                {
                    Canvas.SetLeft(wGameImage, 223 + ((i - 3) * 503));
                    Canvas.SetTop(wGameImage, 386);
                }
            }
        }

        /// <summary>
        /// Opens the tab page for the clicked tile's token through the main window.
        /// </summary>
        private void UC_GI_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UserControl_GameImage wGameImage = sender as UserControl_GameImage;

            MainData.main_window.SetTabPage(wGameImage.Game_Token);
        }

        List<UserControl_GameImage> list_game = new List<UserControl_GameImage>();
    }
}
