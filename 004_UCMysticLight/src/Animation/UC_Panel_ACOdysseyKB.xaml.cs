/*
 * Shows one lighting effect at a time on a keyboard preview panel, for a named game event, and
 * colors it from a stored profile. A caller passes an event key and a profile index to
 * SetStyleEffect. That method stops the storyboard left running by the previous call and hides
 * every effect group. It then makes the group for that key visible and paints the group's shapes
 * with colors read from the first entry of MainData.lightobjEx_list under the same key. Last, it
 * looks up a storyboard resource whose key equals the event key, starts it, and keeps it in a
 * one-slot array so the next call can stop it; that slot is the only state carried from one call
 * to the next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;
using System.Web.Script.Serialization;

using Microsoft.Win32;
using System.Management;
namespace UC_Mystic_Light.Animation
{
    /// <summary>
    /// UC_Panel_ACOdysseyKB.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Panel_ACOdysseyKB : UserControl
    {
        private Style StyleResource;

        /// <summary>
        /// Holds the storyboard started by the most recent SetStyleEffect call. The single slot is
        /// overwritten on every call, so only one animation is ever tracked and stopped. It is null
        /// before the first call and after any call whose event key found no Storyboard resource.
        /// </summary>
        private Storyboard[] Array_Storyboard = new Storyboard[1];

        /// <summary>
        /// Number of milliseconds SetStyleEffect blocks with Thread.Sleep, between stopping the old
        /// animation and changing any element. The method changes WPF elements, so it runs on the
        /// control's own UI thread, and the panel does not respond for these 10 ms on every call.
        /// </summary>
        private int SleepTime = 10;

        string token = "";

        /// <summary>
        /// Takes a token string and builds the control; no effect group is shown or animated until
        /// SetStyleEffect is first called.
        /// </summary>
        public UC_Panel_ACOdysseyKB(string _token)
        {
            // Creates the named groups and shapes declared in the XAML. Every element that
            // SetStyleEffect hides, shows or fills comes from here, so this call has to come
            // before anything that touches them.
            InitializeComponent();

            // The token is kept on the instance; SetStyleEffect takes all its colors from
            // MainData, not from anything passed to this constructor.
            token = _token;
           
        }


        /// <summary>
        /// Switches the preview to the effect for EventMode, using the colors stored for
        /// profileIndex. EventMode is used three times: to pick the case, to look up the color
        /// data, and as the storyboard resource key. A new event therefore needs a case, an events
        /// entry and a Storyboard resource, all with the same key. profileIndex must be a valid
        /// index into colors_ambilight for that event, and the profile must hold as many colors as
        /// the case reads: three for the login group, two for cases that read index 1, and one for
        /// the rest.
        /// </summary>
        public void SetStyleEffect(String EventMode, int profileIndex)
        {
            // Runs before anything else so the previous effect cannot keep animating while the new
            // group is set up. A slot is null on the first call, or when the last key had no
            // Storyboard resource, so the null check skips it instead of calling Stop on nothing.
            for (int i = 0; i < Array_Storyboard.Length; i++)
            {
                if (Array_Storyboard[i] != null)
                {
                    Array_Storyboard[i].Stop();//先關動畫
                }
            }
            // Alpha used by every brush below. At 255 each fill is fully opaque, so only red,
            // green and blue come from the profile data. For example, a stored color with r 200, g
            // 30, b 10 becomes Color.FromArgb(255, 200, 30, 10).
            byte a = 255;
            // Waits SleepTime, 10 ms, after the old storyboard is stopped and before any
            // visibility or fill changes.
            Thread.Sleep(SleepTime);
            // Hides all nineteen effect groups, so at most one is visible once the switch has run.
            // Without this step, the group from the previous call would stay on screen together
            // with the new one. An EventMode that matches no case leaves every group hidden.
            login_loading.Visibility = Visibility.Hidden;
            level_up.Visibility = Visibility.Hidden;
            Low_health_point.Visibility = Visibility.Hidden;
            Alert.Visibility = Visibility.Hidden;
            High_Level_NPC_detect.Visibility = Visibility.Hidden;
            Head_shot.Visibility = Visibility.Hidden;
            Restricted_Investigation_Eradication.Visibility = Visibility.Hidden;
            Hunter.Visibility = Visibility.Hidden;
            Warrior.Visibility = Visibility.Hidden;
            Assassin.Visibility = Visibility.Hidden;
            Health.Visibility = Visibility.Hidden;
            cast_loot_epic.Visibility = Visibility.Hidden;
            cast_animus_pulse1.Visibility = Visibility.Hidden;
            cast_item_upgrade.Visibility = Visibility.Hidden;
            cast_scout.Visibility = Visibility.Hidden;
            Parry.Visibility = Visibility.Hidden;
            debuff_poison.Visibility = Visibility.Hidden;
            debuff_low_oxygen.Visibility = Visibility.Hidden;
            debuff_death.Visibility = Visibility.Hidden;



            // Each case shows one group and repaints its shapes from
            // colors_ambilight[profileIndex][k], where k picks the profile's first, second or
            // third color. Several keys share a group, but the color lookup always uses the key
            // that was passed. So "login" and "loading" show the same shapes, each in its own
            // event's colors. Only element 0 of lightobjEx_list is read here.
            switch (EventMode)
            {
                // Three keys share the login_loading group. keyboar1, keyboar2 and keyboar3 take
                // the profile's first, second and third colors, so each profile for these events
                // needs at least three colors.
                case "loading":
                case "login":
                case "debuff_fire":
                    login_loading.Visibility = Visibility.Visible;
                    // For example, with EventMode "login" and profileIndex 2, this reads
                    // events["login"].vfx_infos.colors_ambilight[2][0] and paints keyboar1 with
                    // that color's r, g and b at alpha 255.
                    keyboar1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    keyboar2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    keyboar3.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    break;
                // Level-up: level_up is the element made visible; keyboar3_R takes color 0 and
                // keyboar3_W takes color 1.
                case "sta_level_up":
                    level_up.Visibility = Visibility.Visible;
                    keyboar3_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    keyboar3_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // Low HP: the same element is both made visible and filled, so one shape carries
                // the whole effect and is painted with color 0.
                case "sta_low_hp":
                    Low_health_point.Visibility = Visibility.Visible;
                    // Example: with a stored color of r 255, g 0, b 0, the shape becomes opaque
                    // red, Color.FromArgb(255, 255, 0, 0).
                    Low_health_point.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Alert: color 1 goes to Alert_Orange and color 0 goes to Alert_Red, so the order
                // of the colors in the profile decides which part gets which. A profile stored as
                // [red, orange] paints Alert_Red red and Alert_Orange orange; swapping the two
                // entries swaps the parts.
                case "sta_alert":
                    Alert.Visibility = Visibility.Visible;
                    Alert_Orange.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Alert_Red.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // High-level NPC: all four parts take color 0, so a second color in this profile
                // does not show up on the panel.
                case "sta_high_lv_npc":
                    High_Level_NPC_detect.Visibility = Visibility.Visible;
                    High_Level_NPC_detect1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    High_Level_NPC_detect2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    High_Level_NPC_detect3.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    High_Level_NPC_detect4.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                // Head shot: Head_shot_R takes color 0, while Head_shot_W and Head_shot_line both
                // take color 1.
                case "sta_head_shot":
                    Head_shot.Visibility = Visibility.Visible;
                    Head_shot_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Head_shot_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Head_shot_line.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                    
                // Three area keys share one element, which is shown and filled with color 0 of
                // whichever area key was passed. Each key string must match its events entry and
                // its storyboard resource key character for character, because both lookups use
                // the string exactly as given.
                case "sta_restriected_area":
                case "sta_investigation_area":
                case "sta_eradication_area":

                    Restricted_Investigation_Eradication.Visibility = Visibility.Visible;
                    Restricted_Investigation_Eradication.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));

                    break;


                // Hunter: twenty shapes, hunter_Copy1 to hunter_Copy20, all take color 0. A shape
                // added to this group in the XAML needs its own line here, or it keeps whatever
                // fill it had before.
                case "basic_hunter":
                    Hunter.Visibility = Visibility.Visible;
                    // Each line creates a new SolidColorBrush, so no brush is shared between
                    // shapes or between calls, and this case alone creates twenty brushes per
                    // call.
                    hunter_Copy1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy3.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy4.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy5.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy6.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy7.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy8.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy9.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy10.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy11.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy12.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy13.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy14.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy15.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy16.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy17.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy18.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy19.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    hunter_Copy20.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Warrior: the four W shapes take color 1 and the four O shapes below take color
                // 0.
                case "basic_warrior":
                    Warrior.Visibility = Visibility.Visible;
                    Warrior_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Warrior_W1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Warrior_W_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Warrior_W1_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));


                    // These O shapes belong to the same warrior case as the W lines above them,
                    // and read color 0.
                    Warrior_O.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Warrior_O1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Warrior_O_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Warrior_O1_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Both assassin keys show the Assassin group and read colors from the key that was
                // passed. Each shape's color index is set line by line: mostly 1 for the W shapes
                // and 0 for the R shapes, so check each line before changing one.
                case "basic_assassin":
                case "atk_assassinate":
                    Assassin.Visibility = Visibility.Visible;
                    Assassin1_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin1_W_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin2_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin3_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin4_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin5_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin5_W_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin6_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));


                    Assassin1_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Assassin1_R_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Assassin2_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Assassin3_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Assassin4_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Assassin5_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Assassin5_R_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Assassin6_R.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));


                    break;
                // Health: Health_W takes color 1 and Health_O takes color 0.
                case "basic_health":
                    Health.Visibility = Visibility.Visible;
                    Health_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Health_O.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Epic and legendary loot share the cast_loot_epic group. Its eight shapes,
                // path_Copy9 to path_Copy16, all take color 0 of the passed key, so the two events
                // can differ only in their stored color and their storyboard.
                case "cast_loot_epic":
                case "cast_loot_legend":
                    cast_loot_epic.Visibility = Visibility.Visible;
                    path_Copy9.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy10.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy11.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy12.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy13.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy14.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy15.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    path_Copy16.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Item upgrade: the O part takes color 0 and the W part takes color 1.
                case "cast_item_upgrade":
                    cast_item_upgrade.Visibility = Visibility.Visible;
                    cast_item_upgrade_O.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_item_upgrade_W.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // The element made visible is cast_animus_pulse1, while cast_animus_pulse and its
                // copy are the shapes filled with color 0. The case label matches the name of the
                // filled shape, not the group; the hide list at the top hides the group name.
                case "cast_animus_pulse":
                    cast_animus_pulse1.Visibility = Visibility.Visible;
                    cast_animus_pulse.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_animus_pulse_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Scout: eight shapes, cast_scout_Copy to cast_scout_Copy7, all take color 0.
                case "cast_scout":
                    cast_scout.Visibility = Visibility.Visible;
                    cast_scout_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy3.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy4.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy5.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy6.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    cast_scout_Copy7.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));

                    break;
                // Parry: Parry1, Parry2, Parry5 and Parry6 take color 0, while Parry3 and Parry4
                // take color 1. The lines are not in numeric order, so go by the names, not the
                // position, when editing them.
                case "atk_parry":
                    Parry.Visibility = Visibility.Visible;
                    Parry1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Parry3.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Parry5.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Parry2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Parry4.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Parry6.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Poison: three shapes, poison1 to poison3, all take color 0.
                case "debuff_poison":
                    debuff_poison.Visibility = Visibility.Visible;
                    poison1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    poison2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    poison3.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Low oxygen: oxygenW1 and oxygenW1_Copy take color 1, while oxygenW1_Copy1 and
                // oxygenW1_Copy2 take color 0.
                case "debuff_low_oxygen":
                    debuff_low_oxygen.Visibility = Visibility.Visible;
                    oxygenW1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    oxygenW1_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));

                    oxygenW1_Copy1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    oxygenW1_Copy2.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // Death: the two R shapes take color 0 and the two O shapes take color 1, in
                // alternating lines.
                case "debuff_death":
                    debuff_death.Visibility = Visibility.Visible;
                    deathR_1.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    deathO_1_.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    deathR_1_Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    deathO_1__Copy.Fill = new SolidColorBrush(Color.FromArgb(a, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
            }

            // Looks up a resource keyed by EventMode, starting at this control and moving outward
            // through its ancestors and the application resources. The result replaces the stored
            // storyboard even when it is null or not a Storyboard, so a key without one leaves
            // nothing to stop on the next call. This lookup runs for every key, including one that
            // no case matched, so a storyboard can start while every group stays hidden.
            Array_Storyboard[0] = this.TryFindResource(EventMode) as Storyboard;

            // If any color lookup above had failed, the method would have left before reaching
            // this point. The chosen group would then be visible with only the fills set so far,
            // and no animation would run, because the old one was already stopped.
            if (Array_Storyboard[0] != null)
            {
                // Starts the new effect's animation; it stays stored in slot 0 until the next call
                // to SetStyleEffect stops and replaces it.
                Array_Storyboard[0].Begin();
            }


        }
    }

   
   
    
   
}
