/*
 * Shows a looping animated scene and sound for the ambient lighting mode picked with a group of
 * radio buttons, and keeps that choice in step with a local SDK over HTTP. The constructor reads
 * the SDK's current command and checks the matching button. Only after that does it set bInitial,
 * which arms the Checked handler. From then on, checking a button posts the mode to the SDK,
 * records it in MainData.main_window.iCurrentAmbiMode, calls SetStyleEffect to swap the visible
 * effect and calls Play9ModeSound to start that mode's sound. The shared MediaPlayer restarts
 * whatever it has open each time playback ends, so a sound keeps playing until it is closed.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using UC_Mystic_Light.Animation;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Controls.Ribbon;
using System.Windows.Interop;
using System.Runtime.Serialization.Json;
using System.Management; 
using Microsoft.Win32; 
using System.Data.SqlTypes;
using MLModule;
using NORMEDEX;
using System.Security.Policy;
using System.Drawing.Text;
using Microsoft.Win32.SafeHandles;
using System.Windows.Markup;
using System.Media;

namespace UC_Mystic_Light.UC_TabPages
{
    /// <summary>
    /// UC_Panel_AmbiMode.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Panel_AmbiMode : UserControl
    {
        /// <summary>
        /// Holds the style that SetStyleEffect last looked up for the music element.
        /// </summary>
        Style StyleResource;
        /// <summary>
        /// Has a single slot, so it tracks only the storyboard that SetStyleEffect started most
        /// recently; the next call stops it.
        /// </summary>
        Storyboard[] Array_Storyboard = new Storyboard[1];
        /// <summary>
        /// Number of milliseconds that SetStyleEffect blocks between stopping animations and hiding
        /// the effect visuals.
        /// </summary>
        int SleepTime = 10;

        MediaPlayer player = new MediaPlayer();

        /// <summary>
        /// Read inside the dispatcher callback of Play9ModeSound; when it is false, that callback
        /// closes the player instead of playing.
        /// </summary>
        public bool bPlaySound = true;
        /// <summary>
        /// These paths are relative; Play9ModeSound puts AppDomain.CurrentDomain.BaseDirectory in
        /// front of them.
        /// </summary>
        string CampfireSound = @"Ambient_Link\Sound\Campfire.mp3";
        string ForestSound = @"Ambient_Link\Sound\Forest.wav";
        string MeteorShowerSound = @"Ambient_Link\Sound\MeteorShower.wav";
        string OceanSound = @"Ambient_Link\Sound\Ocean.wav";
        string RainbowSound = @"Ambient_Link\Sound\Rainbow.mp3";
        string SkySound = @"Ambient_Link\Sound\Sky.wav";

        public UC_Panel_AmbiMode()
        {
            InitializeComponent();
            SetStyleEffect("");

            // Asks the local SDK for its current command state; an empty reply skips the block and
            // keeps the defaults, with no button checked and sound on.
            string rr = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            if (rr != "")
            {
                CommandSDK jp = MainData.main_window.JavaScriptDeserialize<CommandSDK>(rr);
                // Assumes the first nine children of main are RadioButtons with a Tag; the one
                // whose Tag text equals imode_select is checked and becomes the current mode.
                for (int i = 0; i < 9; i++)
                {
                    if ((this.main.Children[i] as RadioButton).Tag.ToString() == (jp.imode_select).ToString())
                    {
                        (this.main.Children[i] as RadioButton).IsChecked = true;
                        MainData.main_window.iCurrentAmbiMode = Convert.ToInt32((this.main.Children[i] as RadioButton).Tag);
                    }
                }
                // An imode_music value of 1 turns sound on; any other value turns it off.
                if (jp.imode_music == 1)
                    bPlaySound = true;
                else
                    bPlaySound = false;
            }

            // bInitial becomes true only here, so rdbSky_Checked ignores the check made above and
            // does not post the mode back or start a sound during construction.
            player.MediaEnded += new EventHandler(player_MediaEnded); bInitial = true;
        }

        /// <summary>
        /// Rewinds and plays again each time playback ends, so an opened sound loops until the
        /// player is closed.
        /// </summary>
        void player_MediaEnded(object sender, EventArgs e)
        {
            player.Position = TimeSpan.Zero;
            player.Play();
        }

        /// <summary>
        /// Calls Play9ModeSound again for the stored mode, so switching on restarts the current
        /// mode's file and switching off closes the player.
        /// </summary>
        public void SetSoundPlayOnOff(bool state)
        {
            bPlaySound = state;
            Play9ModeSound(MainData.main_window.iCurrentAmbiMode);
        }

        void Play9ModeSound(int mode)
        {
            string soundMode = "";
            // Only modes 2, 3, 4, 5, 9 and 10 have a sound; for any other mode soundMode stays
            // empty and the player is neither opened nor closed. For example, mode 9 opens
            // Ambient_Link\Sound\Ocean.wav under the base directory.
            switch (mode)
            {
                case 2: soundMode = SkySound; break;
                case 3: soundMode = ForestSound; break;
                case 4: soundMode = MeteorShowerSound; break;
                case 5: soundMode = CampfireSound; break;
                case 9: soundMode = OceanSound; break;
                case 10: soundMode = RainbowSound; break;
            }

            // Runs later on the application's dispatcher thread, so bPlaySound is read when the
            // callback runs, not when this method was called.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (bPlaySound == true)
                {
                    if (soundMode != "")
                    {
                        // A missing file is skipped, and exceptions from Open or Play are
                        // swallowed.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + soundMode))
                        {
                            try
                            {
                                player.Open(new System.Uri(AppDomain.CurrentDomain.BaseDirectory + soundMode));
                                player.Play();
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    player.Close();
                }
            }), null);
        }

        /// <summary>
        /// Unchecks all nine mode buttons, hides every effect and stops the sound; unchecking does
        /// not raise Checked, so nothing is posted to the SDK.
        /// </summary>
        public void ResetState()
        {
            rdbSky.IsChecked = false;
            rdbForest.IsChecked = false;
            rdbMeteorShower.IsChecked = false;
            rdbCampfire.IsChecked = false;
            rdbClub.IsChecked = false;
            rdbAudio.IsChecked = false;
            rdbMovie.IsChecked = false;
            rdbSea.IsChecked = false;
            rdbRainbow.IsChecked = false;

            SetStyleEffect("");
            player.Close();
        }

        bool bInitial = false;
        /// <summary>
        /// Works from the sender rather than rdbSky, using its Tag as the mode number and its Name
        /// to pick the effect. For example, a button with Tag 3 posts {"imode_select":3} and sets
        /// iCurrentAmbiMode to 3.
        /// </summary>
        private void rdbSky_Checked(object sender, RoutedEventArgs e)
        {
            if (bInitial == true)
            {
                RadioButton rd = sender as RadioButton;
                // Clears the sync check box of the main window's first stack button when an
                // ambient mode is chosen.
                MainData.main_window.StackButtonArray[0].SyncCheck.IsChecked = false;
                string rr = WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"imode_select\":" + rd.Tag.ToString() + "}");
                MainData.main_window.iCurrentAmbiMode = Convert.ToInt32(rd.Tag);
                SetStyleEffect(rd.Name);
                // Closes the previous sound first, so a mode without a sound (for example, mode 6)
                // is silent instead of carrying on with the old loop.
                player.Close();
                Play9ModeSound(MainData.main_window.iCurrentAmbiMode);
            }
        }

        /// <summary>
        /// Stops the tracked storyboard, hides every effect visual, then shows only the one that
        /// matches the button name; an empty or unknown name leaves all of them hidden. Storyboards
        /// are looked up as resources keyed by the button name, and if the resource is missing the
        /// visual stays static.
        /// </summary>
        public void SetStyleEffect(string EventMode)
        {
            for (int i = 0; i < Array_Storyboard.Length; i++)
            {
                if (Array_Storyboard[i] != null)
                {
                    Array_Storyboard[i].Stop();
                }
            }
            byte _alpha = 255;
            // music's Tag is set to "Stop" here; only the audio and movie cases set it back to
            // "Start", and only after the new style is applied.
            music.Tag = "Stop";
            Thread.Sleep(SleepTime);
            music.Visibility = System.Windows.Visibility.Hidden;
            Sky.Visibility = System.Windows.Visibility.Hidden;
            Forest.Visibility = System.Windows.Visibility.Hidden;
            MeteorShower.Visibility = System.Windows.Visibility.Hidden;
            Campfire.Visibility = System.Windows.Visibility.Hidden;
            Club.Visibility = System.Windows.Visibility.Hidden;
            Sea.Visibility = System.Windows.Visibility.Hidden;
            Rainbow.Visibility = System.Windows.Visibility.Hidden;

            switch (EventMode)
            {
                case "rdbSky":
                    Sky.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                case "rdbForest":
                    Forest.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                case "rdbMeteorShower":
                    MeteorShower.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                case "rdbCampfire":
                    Campfire.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                case "rdbClub":
                    Club.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                case "rdbAudio":
                    music.Visibility = System.Windows.Visibility.Visible;

                    // Audio mode gives music a fixed opaque orange fill (255, 128, 0) and the
                    // Animation_Music style; movie mode uses Animation_MusicColor and keeps the
                    // current fill.
                    StyleResource = TryFindResource("Animation_Music") as Style;
                    music.Tag = "Stop";
                    music.Fill = new SolidColorBrush(Color.FromArgb(_alpha, 255, 128, 0));
                    music.Style = StyleResource;
                    music.Tag = "Start";
                    break;
                case "rdbMovie":
                    music.Visibility = System.Windows.Visibility.Visible;

                    StyleResource = TryFindResource("Animation_MusicColor") as Style;
                    music.Tag = "Stop";
                    music.Style = StyleResource;
                    music.Tag = "Start";
                    break;
                case "rdbSea":
                    Sea.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                case "rdbRainbow":
                    Rainbow.Visibility = System.Windows.Visibility.Visible;

                    Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
                    if (Array_Storyboard[0] != null)
                    {
                        Array_Storyboard[0].Begin();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
