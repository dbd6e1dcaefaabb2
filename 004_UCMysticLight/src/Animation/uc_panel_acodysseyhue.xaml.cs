/*
 * Recolours a panel of named shapes for a game event and then plays the storyboard whose resource
 * key equals the event name. SetStyleEffect stops whatever storyboard it started last and waits
 * briefly. It then reads up to three colours for the event and profile from the shared MainData
 * light-object data and applies them to the shapes for that event group. Finally it looks up and
 * starts the matching storyboard. The only state kept between calls is the storyboard slot, so
 * each call replaces the previous effect.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace UC_Mystic_Light.Animation
{
    /// <summary>
    /// Lógica de interacción para UC_Panel_ACOdysseyHue.xaml
    /// </summary>
    public partial class UC_Panel_ACOdysseyHue : UserControl
    {
        System.Windows.Style StyleResource;

        /// <summary>
        /// InitializeComponent creates the named shapes (_1, gold, red4, p1 and so on) from the
        /// XAML, so it must run before SetStyleEffect writes to their Fill properties; the token
        /// argument is only stored here.
        /// </summary>
        public UC_Panel_ACOdysseyHue(string _token)
        {
            InitializeComponent();

            token = _token;
        }
        /// <summary>
        /// Holds the storyboard started by the last SetStyleEffect call. It has one slot, and only
        /// index 0 is ever written, but the stop loop walks the whole array so any filled slot is
        /// halted first.
        /// </summary>
        Storyboard[] Array_Storyboard = new Storyboard[1];
        /// <summary>
        /// Delay in milliseconds passed to Thread.Sleep between stopping the old storyboard and
        /// applying the new colours.
        /// </summary>
        int SleepTime = 10;
        string token = "";
        /// <summary>
        /// EventMode picks both the shapes to recolour and the storyboard resource key;
        /// profileIndex picks which colour list of that event's colors_ambilight table is used, and
        /// the second index (0, 1 or 2) picks a colour within that list.
        /// </summary>
        public void SetStyleEffect(string EventMode, int profileIndex)
        {
            #region StylesChimera

            // Stops the earlier effect so its animations do not keep running over the shapes
            // recoloured below; null slots occur before the first call and after a lookup that
            // found no storyboard.
            for (int i = 0; i < Array_Storyboard.Length; i++)
            {
                if (Array_Storyboard[i] != null)
                {
                    Array_Storyboard[i].Stop();
                }
            }

            // Every brush is built fully opaque; only the red, green and blue channels come from
            // the stored colour data.
            Byte Alpha = 255;

            // Blocks the calling thread for SleepTime (10 ms) on every call, including calls whose
            // EventMode matches no case.
            Thread.Sleep(SleepTime);

            // Each case reads lightobjEx_list[0].events[EventMode] only for its own event names.
            // An event name that matches no case changes no fill, leaving the colours from earlier
            // calls, but the storyboard lookup below still runs.
            switch (EventMode)
            {
                case "loading":
                case "login":
                case "debuff_low_oxygen":
                    // This group uses three colours in order: entry 0 to _1, 1 to _2 and 2 to _3,
                    // so the profile's list needs at least three entries here.
                    _1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    _2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    _3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha, 
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, 
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));

                    break;

                case "sta_level_up":
                    // Level-up paints gold with entry 0 and white with entry 1.
                    gold.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    white.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;

                case "atk_assassinate":
                    // The same two shapes as level-up, but with the indices swapped: gold takes
                    // entry 1 and white takes entry 0.
                    gold.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));

                    white.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                case "sta_low_hp":
                case "sta_high_lv_npc":
                case "sta_head_shot":
                case "basic_hunter":

                    // These four events share one shape, red, coloured from entry 0 only.
                    red.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                case "sta_alert":
                    // Alert uses its own shapes: gold1 takes entry 1 and red1 takes entry 0.
                    gold1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));

                    red1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                case "sta_restriected_area":
                case "sta_investigation_area":
                case "sta_eradication_area":
                    // The three area events colour only red4 from entry 0; the case labels must
                    // match the incoming event strings exactly, spelling included.
                    red4.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                case "basic_warrior":
                case "basic_assassin":
                case "basic_health":
                case "atk_parry":
                    // gold2 takes entry 0 and red2 takes entry 1, the reverse of the alert
                    // ordering.
                    gold2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));

                    red2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;

                case "cast_loot_epic":
                case "cast_loot_legend":
                    // p1 and p2 both receive entry 0, so the two shapes always end up the same
                    // colour and entry 1 is not read.
                    p1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    p2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                case "cast_item_upgrade":
                    // gold3 takes entry 0 and white1 takes entry 1.
                    gold3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));

                    white1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;

                case "cast_animus_pulse":
                case "debuff_fire":
                case "debuff_poison":
                case "debuff_death":
                    // Four events share white2, coloured from entry 0.
                    white2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;

                case "cast_scout":
                    // Scout colours only gold4 from entry 0.
                    gold4.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                          Alpha,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                          MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
            }

            // TryFindResource returns null instead of throwing when no resource has this key, and
            // the as cast gives null if the resource is not a Storyboard. The result is stored
            // even when null, so the stop loop on the next call skips the slot. For example, an
            // EventMode of "cast_scout" starts the storyboard keyed "cast_scout" if one is
            // defined.
            Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
            if (Array_Storyboard[0] != null)
            {
                // Begin starts the storyboard over from its beginning. The storyboard animates the
                // shapes whose fills were just set.
                Array_Storyboard[0].Begin();
            }
            #endregion
        }
    }
}
