/*
 * Recolors this control's shapes from a profile's stored colors for a named lighting event, then
 * starts the storyboard resource whose key is that event name. SetStyleEffect is the single entry
 * point. It stops the storyboard the previous call started, waits briefly, writes new solid fills
 * to the shapes tied to the event, and then looks up and begins the matching storyboard. The
 * storyboard array carries the running animation from one call to the next, which lets each call
 * end the animation the last one started. All colors come from the first entry of
 * MainData.lightobjEx_list, indexed by event name and profile index.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace UC_Mystic_Light.Animation
{
    /// <summary>
    /// Interaction logic for UC_Panel_ACOdysseyNano.xaml
    /// </summary>
    public partial class UC_Panel_ACOdysseyNano : UserControl
    {
        private Style StyleResource;
        /// <summary>
        /// Holds the storyboard started by the latest SetStyleEffect call so the next call can stop
        /// it. Only slot 0 is ever written, and it is overwritten on every call; it is null when no
        /// resource matched.
        /// </summary>
        private Storyboard[] Array_Storyboard = new Storyboard[1];

        /// <summary>
        /// SleepTime setzen wenn andere Funktionen laufen soll.
        /// </summary>
        private int SleepTime = 10;
        private string token = "";

        /// <summary>
        /// Builds the control and keeps the given token in a field. SetStyleEffect should be called
        /// only after construction, because it writes to shapes that InitializeComponent creates.
        /// </summary>
        public UC_Panel_ACOdysseyNano(string _token)
        {
            // InitializeComponent loads the XAML and assigns the named shapes and resources.
            // Before it runs, fields such as Path1 are null and TryFindResource finds none of this
            // control's storyboards.
            InitializeComponent();
            token = _token;
        }

        /// <summary>
        /// Applies the effect for one event. EventMode picks both the shapes to recolor and the
        /// storyboard resource key, and profileIndex picks which of the event's stored color sets
        /// to use. The method must run on the thread that owns the control, since it sets Fill on
        /// the control's shapes and starts a storyboard. The Thread.Sleep inside also blocks that
        /// same thread.
        /// </summary>
        public void SetStyleEffect(string EventMode, int profileIndex)
        {
            // Stops every storyboard a prior call left in the array before any fill changes, so
            // the last event's animation does not keep running over the new event's colors. Null
            // slots are skipped, as on the first call or after a key that matched no resource.
            for (int i = 0; i < Array_Storyboard.Length; i++)
            {
                if (Array_Storyboard[i] != null)
                {
                    Array_Storyboard[i].Stop();
                }
            }
            // Every fill below uses full opacity. Only red, green and blue come from the stored
            // color, and its r, g and b must be bytes to fit Color.FromArgb.
            byte alpha = 255;

            // Pauses the calling thread for SleepTime milliseconds, 10 by default, after the stop
            // and before the recolor. Because this blocks the thread running the method, raising
            // the value delays the whole call and anything else waiting on that thread.
            Thread.Sleep(SleepTime);

            // Each case group names the events that share a set of shapes. Stored colors are read
            // only inside a matched case, so an unknown EventMode changes no fill and reads no
            // color data. The index 0, 1 or 2 after profileIndex selects the first, second or
            // third color of the chosen profile.
            switch (EventMode)
            {
                // "loading" and "login" recolor Path1 to Path8 from three colors. For a profile
                // whose colors are A, B and C, Path1 and Path5 get A; Path2, Path3, Path7 and
                // Path8 get B; and Path4 and Path6 get C.
                case "loading":
                case "login":
                    // This case reads up to index 2, so the profile's color list for these events
                    // needs at least three entries.
                    Path1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path3.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path4.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    Path5.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path6.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    Path7.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path8.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // Both events split sixteen shapes into two halves: Path9 to Path16 take the first
                // color and Path17 to Path24 take the second. Only two colors per profile are read
                // here.
                case "sta_level_up":
                case "debuff_death":
                    Path9.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path10.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path11.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path12.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path13.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path14.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path15.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path16.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path17.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path18.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path19.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path20.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path21.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path22.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path23.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path24.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // These four events share one shape, red, which is filled with the profile's first
                // color.
                case "sta_low_hp":
                case "sta_high_lv_npc":
                case "sta_head_shot":
                case "basic_hunter":
                    red.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // sta_alert reads the colors in the opposite order to the shapes: gold takes the
                // second color and red1 takes the first. Swapping the stored colors swaps which
                // shape shows which.
                case "sta_alert":
                    gold.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    red1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // The three area events all fill red2 from the first color.
                case "sta_restriected_area":
                case "sta_investigation_area":
                case "sta_eradication_area":
                    red2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // gold1 takes the first color and red3 the second. Both shapes are shared by these
                // four events, so a change here affects all of them.
                case "basic_warrior":
                case "basic_assassin":
                case "basic_health":
                case "atk_parry":
                    gold1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    red3.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // Both loot events give p1 and p2 the same first color.
                case "cast_loot_epic":
                case "cast_loot_legend":
                    p1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    p2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // gold2 gets the first color and white gets the second.
                case "cast_item_upgrade":
                    gold2.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    white.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // Only Path25 and Path30 change, both to the first color. The Path numbers between
                // them belong to the debuff group below.
                case "cast_animus_pulse":
                    Path25.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path30.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // gold3 takes the first color.
                case "cast_scout":
                    gold3.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // white1 takes the second color and red4 the first, so this event needs at least
                // two stored colors.
                case "atk_assassinate":
                    white1.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    red4.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    break;
                // The three debuff events recolor seven shapes from three colors. With colors A, B
                // and C, Path26, Path29 and Path32 get A; Path27 and Path34 get B; and Path28,
                // Path31 and Path33 get C.
                case "debuff_fire":
                case "debuff_poison":
                case "debuff_low_oxygen":
                    Path26.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path27.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    Path28.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    Path29.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path31.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    Path32.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    Path33.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                    Path34.Fill = new SolidColorBrush(Color.FromArgb(alpha, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g, MainData.lightobjEx_list[0].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
                // Any other event name leaves all fills as they were. The storyboard lookup below
                // still runs with that name as the key, so an event can animate without being
                // listed in this switch.
                default:
                    break;
            }

            // The resource key is the event name itself, so each animated event needs a Storyboard
            // resource keyed by exactly that string. TryFindResource yields null when no key
            // matches, and the as cast yields null for a resource that is not a storyboard. In
            // either case the previously stored storyboard is replaced with null.
            Array_Storyboard[0] = TryFindResource(EventMode) as Storyboard;
            // With no matching storyboard, the call ends after the recolor and the next call has
            // nothing to stop.
            if (Array_Storyboard[0] != null)
            {
                // Starts the new animation. The reference stays in slot 0 so the next
                // SetStyleEffect call can stop it first.
                Array_Storyboard[0].Begin();
            }
        }
    }
}
