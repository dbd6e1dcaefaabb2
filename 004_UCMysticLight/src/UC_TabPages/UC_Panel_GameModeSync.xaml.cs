/*
 * Hosts the game-synced lighting previews for one application token. The constructor finds the
 * token's position in MainData.lightobjEx_list. It then clears the canHue, canNano and canKB
 * canvases and, for each of two recognized tokens, builds a matching set of three Animation
 * panels, each given the token, placing one in each canvas. SetStyle later forwards an event mode
 * and a profile index to the three panels of that set, so a preview changes only through this
 * control once it is built.
 */
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Controls.Ribbon;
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
using System.Media;

namespace UC_Mystic_Light.UC_TabPages
{
    /// <summary>
    /// UC_Panel_GameModeSync.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Panel_GameModeSync : UserControl
    {
        /// <summary>
        /// Only the three fields for the recognized token are assigned; the other set stays null.
        /// </summary>
        Animation.UC_Panel_ACOdysseyHue Panel_ACOdysseyHue;
        Animation.UC_Panel_ACOdysseyNano Panel_ACOdysseyNano;
        Animation.UC_Panel_ACOdysseyKB Panel_ACOdysseyKB;

        Animation.UC_Panel_TD2Hue Panel_TD2Hue;
        Animation.UC_Panel_TD2Nano Panel_TD2Nano;
        Animation.UC_Panel_TD2KB Panel_TD2KB;

        public string token = "";
        /// <summary>
        /// Index in MainData.lightobjEx_list of the entry whose application_token equals token;
        /// stays -1 when no entry matches.
        /// </summary>
        public int iCurrentToken = -1;
        public UC_Panel_GameModeSync(string _token)
        {
            InitializeComponent();
            
            token = _token;
            // The loop has no break, so if several entries share the token, the last one wins.
            for (int L = 0; L < MainData.lightobjEx_list.Count; L++)
            {
                if (this.token == MainData.lightobjEx_list[L].application_token)
                {
                    iCurrentToken = L;
                }
            }

            // Canvases are emptied before panels are added, so each one holds at most the single
            // panel created below.
            this.canHue.Children.Clear();
            this.canNano.Children.Clear();
            this.canKB.Children.Clear();
            // For any token other than these two, the canvases stay empty and all panel fields
            // stay null.
            switch (token)
            {
                case "95324862-6f3f-47ab-a988-a97cae78415d":
                    #region ACO
                    Panel_ACOdysseyHue = new Animation.UC_Panel_ACOdysseyHue(token);
                    Panel_ACOdysseyNano = new Animation.UC_Panel_ACOdysseyNano(token);
                    Panel_ACOdysseyKB = new Animation.UC_Panel_ACOdysseyKB(token);

                    this.canHue.Children.Add(Panel_ACOdysseyHue);
                    this.canNano.Children.Add(Panel_ACOdysseyNano);
                    this.canKB.Children.Add(Panel_ACOdysseyKB);
                    #endregion ACO
                    break;
                case "95324862-6f3f-47ab-a988-a97cae78415e":
                    #region TD2
                    Panel_TD2Hue = new Animation.UC_Panel_TD2Hue(token);
                    Panel_TD2Nano = new Animation.UC_Panel_TD2Nano(token);
                    Panel_TD2KB = new Animation.UC_Panel_TD2KB(token);

                    this.canHue.Children.Add(Panel_TD2Hue);
                    this.canNano.Children.Add(Panel_TD2Nano);
                    this.canKB.Children.Add(Panel_TD2KB);
                    #endregion TD2
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Sends the same event mode and profile index to the Hue, Nano and KB panels in that
        /// order; an unrecognized token does nothing, and null checks skip any panel that was not
        /// created.
        /// </summary>
        public void SetStyle(string EventMode, int profileIndex)
        {
            switch (token)
            {
                case "95324862-6f3f-47ab-a988-a97cae78415d":
                    if (Panel_ACOdysseyHue != null)
                    {
                        Panel_ACOdysseyHue.SetStyleEffect(EventMode, profileIndex);
                    }
                    if (Panel_ACOdysseyNano != null)
                    {
                        Panel_ACOdysseyNano.SetStyleEffect(EventMode, profileIndex);
                    }
                    if (Panel_ACOdysseyKB != null)
                    {
                        Panel_ACOdysseyKB.SetStyleEffect(EventMode, profileIndex);
                    }
                    break;
                case "95324862-6f3f-47ab-a988-a97cae78415e":
                    if (Panel_TD2Hue != null)
                    {
                        Panel_TD2Hue.SetStyleEffect(EventMode, profileIndex);
                    }
                    if (Panel_TD2Nano != null)
                    {
                        Panel_TD2Nano.SetStyleEffect(EventMode, profileIndex);
                    }
                    if (Panel_TD2KB != null)
                    {
                        Panel_TD2KB.SetStyleEffect(EventMode, profileIndex);
                    }
                    break;
                default:break;
            }
        }
    }
}
