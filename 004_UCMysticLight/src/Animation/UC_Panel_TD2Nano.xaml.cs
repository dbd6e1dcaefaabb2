/*
 * Drives an animated preview panel that maps an event mode string to one of twelve storyboard
 * resources and recolors that storyboard's shapes from stored color profiles. A caller builds the
 * control with a token, then calls SetStyleEffect whenever the shown event changes. Each call
 * stops the storyboard saved by the previous call and waits briefly. It then paints the chosen
 * group's shapes with fully opaque brushes read from MainData.lightobjEx_list[1], starts the
 * storyboard found under the group's key, and saves it for the next call. The one-slot storyboard
 * array is the only state carried from one call to the next.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;

namespace UC_Mystic_Light.Animation
{
    /// <summary>
    /// Interaction logic for UC_Panel_TD2Nano.xaml
    /// </summary>
    public partial class UC_Panel_TD2Nano : UserControl
    {
        #region definition
        Style StyleResource;
        private string token = "";

        /// <summary>
        /// Holds the storyboard started by the most recent SetStyleEffect call so the next call can
        /// stop it first. Only slot 0 is ever written, and it stays null until a call finds a
        /// storyboard. A failed lookup also overwrites it with null, but by then the old storyboard
        /// has already been stopped at the top of that call.
        /// </summary>
        private Storyboard[] Array_Storyboard = new Storyboard[1];
        /// <summary>
        /// Milliseconds that SetStyleEffect blocks its calling thread, between stopping the old
        /// storyboard and painting the new shapes.
        /// </summary>
        private int SleepTime = 10;
        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent creates the XAML-named shapes (Path1 to Path34, red, gold, white,
        /// p1, p2 and the rest) that SetStyleEffect assigns brushes to. The control must therefore
        /// be fully constructed before the first SetStyleEffect call.
        /// </summary>
        public UC_Panel_TD2Nano(string _token)
        {
            InitializeComponent();
            token = _token;
        }
        #endregion

        #region UI_event
        /// <summary>
        /// EventMode selects two things: the color data, taken from the events entry under that
        /// exact string, and, through its case group, the storyboard key. profileIndex picks which
        /// color set in colors_ambilight is used. For example, "sta_reload" falls into the
        /// cast_animus_pulse group, so Path25 and Path30 get color 0 of events["sta_reload"] at
        /// profileIndex, and the storyboard keyed "cast_animus_pulse" starts. The method sets Fill
        /// on WPF elements, so it must run on the thread that owns the control.
        /// </summary>
        public void SetStyleEffect(string EventMode, int profileIndex)
        {
            // Stops every saved storyboard before any shape is recolored. With a one-slot array
            // this is just the previous call's storyboard, and the null check covers the first
            // call and any call whose lookup failed.
            for (int i = 0; i < Array_Storyboard.Length; i++)
            {
                if (Array_Storyboard[i] != null)
                { Array_Storyboard[i].Stop(); }
            }
            // Every brush built below uses this alpha, so all fills are fully opaque; only r, g
            // and b come from the profile.
            byte alpha = 255;
            // Blocks for SleepTime (10 ms) after the stop and before the new fills and Begin; no
            // other work on this thread runs during the wait.
            Thread.Sleep(SleepTime);
            // Stays empty when EventMode matches no case. In that case no shape is recolored, and
            // the lookup at the end alone decides whether anything starts.
            string StoryboardName = "";

            // Each group of modes shares one storyboard, keyed by the first mode name in the
            // group, and one set of shapes. The colors still come from the entry for the exact
            // EventMode, so two modes in a group show the same motion in their own colors. Groups
            // that read index 2 need at least three colors in the chosen profile, index 1 needs
            // two, and index 0 needs one.
            switch (EventMode)
            {
                // The loading storyboard has eight shapes: Path1 and Path5 take color 0; Path2,
                // Path3, Path7 and Path8 take color 1; Path4 and Path6 take color 2. The profile
                // therefore needs three colors for any of these nine modes.
                case "loading":
                case "login":
                case "weather_day":
                case "weather_night":
                case "weather_rain":
                case "weather_fog":
                case "sta_in_map":
                case "sta_in_menu":
                case "sta_in_cutscene":
                    {
                        StoryboardName = "loading";
                        // Every Fill reads the full path
                        // lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][k]
                        // again. If any lookup along it throws, the method stops at that line.
                        // Shapes painted by earlier lines keep their new brushes, and the old
                        // storyboard, already stopped, is not restarted.
                        Path1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path3.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path4.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                        Path5.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path6.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                        Path7.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path8.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        break;
                    }
                // Path9 through Path16 take color 0 and Path17 through Path24 take color 1, giving
                // two eight-shape bands. All six modes here, including the three death variants,
                // run the sta_level_up storyboard.
                case "sta_level_up":				
                case "debuff_death":
                case "sta_in_combat":
                case "sta_death":
                case "sta_death_fire":
                case "sta_death_gas":
                    {
                        StoryboardName = "sta_level_up";
                        Path9.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path10.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path11.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path12.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path13.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path14.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path15.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path16.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path17.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path18.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path19.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path20.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path21.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path22.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path23.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path24.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        break;
                    }
                // Only the shape named red is painted, with color 0, so these eight modes need
                // just one color in the profile.
                case "sta_low_hp":
                case "sta_high_lv_npc":
                case "sta_head_shot":
                case "basic_hunter":
                case "basic_chem_launcher":
                case "sta_explosion":
                case "sta_enemy_detected":
                case "basic_buff":
                    {
                        StoryboardName = "sta_low_hp";
                        red.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // sta_alert is the only mode in this group. gold takes color 1 and red1 takes
                // color 0, so the colors are applied in the reverse order of the shape list.
                case "sta_alert":
                    {
                        StoryboardName = "sta_alert";
                        gold.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        red1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // red2 takes color 0. The storyboard key keeps the spelling sta_restriected_area,
                // and it must match the resource key character for character for TryFindResource
                // to find it.
                case "sta_restriected_area":
                case "sta_investigation_area":
                case "sta_eradication_area":
                case "sta_sharpshooter":
                case "sta_demolitionist":
                case "sta_survivalist":
                case "basic_healing":
                    {
                        StoryboardName = "sta_restriected_area";
                        red2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // The largest group, with seventeen modes on one storyboard. gold1 takes color 0
                // and red3 takes color 1, so every mode here needs two colors in its profile.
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
                    {
                        StoryboardName = "basic_warrior";
                        gold1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        red3.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        break;
                    }
                // p1 and p2 both take color 0, so in this storyboard the two shapes always share
                // one color, whichever of the four modes is shown.
                case "cast_loot_epic":
                case "cast_loot_legend":
                case "sta_loot":
                case "sta_victory":
                    {
                        StoryboardName = "cast_loot_epic";
                        p1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        p2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // gold2 takes color 0 and white takes color 1. A shape's name does not limit which
                // color it receives; the profile decides.
                case "cast_item_upgrade":
                case "sta_elite_enemy":
                    {
                        StoryboardName = "cast_item_upgrade";
                        gold2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        white.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        break;
                    }
                // A single-mode group; gold3 takes color 0 and is the only shape repainted.
                case "cast_scout":
                    {
                        StoryboardName = "cast_scout";
                        gold3.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Path25 and Path30 both take color 0. The numbering skips between them because
                // Path26 to Path29 belong to the debuff_fire group.
                case "cast_animus_pulse":
                case "sta_reload":
                    {
                        StoryboardName = "cast_animus_pulse";
                        Path25.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path30.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // white1 takes color 1 and red4 takes color 0, so both modes need two colors.
                case "atk_assassinate":
                case "sta_shading":
                    {
                        StoryboardName = "atk_assassinate";
                        white1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        red4.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Path26, Path29 and Path32 take color 0; Path27 and Path34 take color 1; Path28,
                // Path31 and Path33 take color 2. Path30 is painted by the cast_animus_pulse group
                // instead. These seven modes need three colors.
                case "debuff_fire":
                case "debuff_poison":
                case "debuff_low_oxygen":
                case "sta_death_water":
				case "sta_burn":
				case "sta_poison":
				case "sta_running":
                    {
                        StoryboardName = "debuff_fire";
                        Path26.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path27.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Path28.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                        Path29.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path31.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                        Path32.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Path33.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                        Path34.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        break;
                    }
            }
            // Looks the storyboard up by key, starting from this control's resources and searching
            // up the element tree to application resources. The result overwrites slot 0 even when
            // nothing is found, and the as cast also yields null if the key names a resource that
            // is not a Storyboard.
            Array_Storyboard[0] = TryFindResource(StoryboardName) as Storyboard;
            // Only a storyboard that was found is started. Because it was stopped earlier in the
            // call, sending the same mode again restarts the animation from its beginning rather
            // than continuing it.
            if (Array_Storyboard[0] != null) { Array_Storyboard[0].Begin(); }
        }
        #endregion
    }
}
