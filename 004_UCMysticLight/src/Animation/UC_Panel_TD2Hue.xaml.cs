/*
 * Previews a lighting effect inside a WPF panel. Each call to SetStyleEffect stops the storyboard
 * started by the previous call and maps the event name to one of several animation keys. It then
 * paints that animation's named shapes with colors taken from the shared MainData.lightobjEx_list
 * entry at index 1 for the given profile, and starts the storyboard found under that key. The
 * constructor must run first so the XAML shapes and resources exist; after that, SetStyleEffect
 * can be called any number of times, and only the most recent storyboard is tracked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UC_Mystic_Light.Animation;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Threading;

namespace UC_Mystic_Light.Animation
{
    /// <summary>
    /// Interaction logic for UC_Panel_TD2Hue.xaml
    /// </summary>
    public partial class UC_Panel_TD2Hue : UserControl
    {
        /// <summary>
        /// Single-slot holder for the storyboard started by the last SetStyleEffect call, kept so
        /// the next call can stop it before starting another.
        /// </summary>
        Storyboard[] Array_Storyboard = new Storyboard[1];
        /// <summary>
        /// Milliseconds the calling thread is blocked after stopping the old storyboard and before
        /// the new one is chosen.
        /// </summary>
        int SleepTime = 10;

        System.Windows.Style StyleResource;
        /// <summary>
        /// Set once from the constructor argument and kept for the life of the control.
        /// </summary>
        string token = "";

        /// <summary>
        /// initial class
        /// </summary>
        public UC_Panel_TD2Hue(string _token)
        {
            // Must come before anything else so the named shapes (_1, gold, red and the rest) and
            // the storyboard resources are loaded before SetStyleEffect touches them.
            InitializeComponent();
            token = _token;
        }

        /// <summary>
        /// set style change mode and profile index 
        /// </summary>
        /// <param name="EventMode">setting master mode</param>
        /// <param name="profileIndex">setting profile color</param>
        public void SetStyleEffect(string EventMode, int profileIndex)
        {
            int i;
            // Stops every filled slot; on the first call the slot is still null, so nothing is
            // stopped.
            for (i = 0; i < Array_Storyboard.Length; i++)
            {
                if (Array_Storyboard[i] != null)
                {
                    Array_Storyboard[i].Stop();
                }
            }

            // Full opacity for every brush, because the profile supplies only r, g and b.
            Byte A = 255;  // Alpha                       

            // Thread.Sleep blocks whichever thread called this method, so on the UI thread the
            // window stops responding for SleepTime milliseconds.
            System.Threading.Thread.Sleep(SleepTime);

            // If no case matches, this stays empty and no shape is repainted. The later lookup
            // then decides whether anything starts; the old storyboard stays stopped either way.
            string animationStyle = "";
            // Each group of cases shares one animation key, which is the name of its first case
            // and must equal a Storyboard resource key in the XAML. For example, "sta_in_combat"
            // falls into the second group, so the key becomes "sta_level_up", and colors 0 and 1
            // of the profile go to gold and white.
            switch (EventMode)
            {

                case "loading":
                case "login":
                case "debuff_low_oxygen":
                case "weather_day":
                case "weather_night":
                case "weather_rain":
                case "weather_fog":
                case "sta_in_map":
                case "sta_in_menu":
                case "sta_in_cutscene":
                case "sta_death_water":
                    animationStyle = "loading";
                    // The only group that reads three colors: entries 0, 1 and 2 go to _1, _2 and
                    // _3, so the profile for these events needs at least three colors.
                    _1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    _2.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    _3.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    break;
                case "sta_level_up":
                case "sta_in_combat":
                    animationStyle = "sta_level_up";
                    // Entry 0 paints gold and entry 1 paints white.
                    gold.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    white.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                case "atk_assassinate":
                case "sta_shading":
                    animationStyle = "atk_assassinate";
                    // Uses the same two shapes as the level-up group but swaps the entries: entry
                    // 1 paints gold and entry 0 paints white. Because the shapes are shared, each
                    // group's colors replace the other's.
                    gold.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    white.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                case "sta_low_hp":
                case "sta_high_lv_npc":
                case "sta_head_shot":
                case "basic_hunter":
                case "basic_chem_launcher":
                case "sta_explosion":
                case "sta_enemy_detected":
                case "basic_buff":
                    animationStyle = "sta_low_hp";
                    // Only entry 0 is read; red is the single shape this animation recolors.
                    red.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                case "sta_alert":
                    animationStyle = "sta_alert";
                    // gold1 takes entry 1 while red1 takes entry 0, the reverse of the order used
                    // by most other groups.
                    gold1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    red1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                case "sta_restriected_area":
                case "sta_investigation_area":
                case "sta_eradication_area":
                case "sta_sharpshooter":
                case "sta_demolitionist":
                case "sta_survivalist":
                case "basic_healing":
                    animationStyle = "sta_restriected_area";
                    // Only entry 0 is read, and it paints red4.
                    red4.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                case "basic_warrior":
                case "basic_assassin":
                case "basic_health":
                case "atk_parry":
                case "sta_shock":
                case "sta_blind":
                case "sta_ensnare":
                case "sta_confuse":
                case "sta_bleed":
                case "sta_disrupt":
                case "basic_seeker_mine":
                case "basic_assault_drone":
                case "basic_hive":
                case "sta_generic_damage":
                case "sta_healing":
                case "basic_shooting":
                case "basic_explosive":
                    animationStyle = "basic_warrior";
                    // Entry 0 paints gold2 and entry 1 paints red2.
                    gold2.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    red2.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                case "cast_loot_epic":
                case "cast_loot_legend":
                case "sta_loot":
                case "sta_victory":
                    animationStyle = "cast_loot_epic";
                    // p1 and p2 both take entry 0, so the two shapes always show the same color.
                    p1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    p2.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                case "cast_item_upgrade":
                case "sta_elite_enemy":
                    animationStyle = "cast_item_upgrade";
                    // Entry 0 paints gold3 and entry 1 paints white1.
                    gold3.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    white1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                case "cast_animus_pulse":
                case "debuff_fire":
                case "debuff_poison":
                case "debuff_death":
                case "sta_death":
                case "sta_death_fire":
                case "sta_death_gas":
                case "sta_burn":
                case "sta_poison":
                case "sta_running":
                case "sta_reload":
                    animationStyle = "cast_animus_pulse";
                    // Only entry 0 is read, and it paints white2.
                    white2.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                case "cast_scout":
                    animationStyle = "cast_scout";
                    // Only entry 0 is read, and it paints gold4.
                    gold4.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(A, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
            }

            // TryFindResource searches this control's resources, then its ancestors and the
            // application, and returns null when the key is not found. The "as" cast also gives
            // null if the resource is not a Storyboard, and the result overwrites the slot that
            // the next call will stop.
            Array_Storyboard[0] = this.TryFindResource(animationStyle) as System.Windows.Media.Animation.Storyboard;

            // Guards against a missing or non-storyboard resource, so an unmapped key leaves the
            // panel idle instead of throwing.
            if (Array_Storyboard[0] != null)
            {
                // Starts the chosen animation with the fills painted above already in place, since
                // they were set before this lookup.
                Array_Storyboard[0].Begin();
            }

        }
    }
}
