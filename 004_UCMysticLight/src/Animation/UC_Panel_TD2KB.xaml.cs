/*
 * Shows a preview of a lighting effect inside a WPF user control. For a given event string and
 * profile index, SetStyleEffect stops the storyboard left running by the previous call, hides
 * every effect panel, and reveals the one panel mapped to that event. It then paints that panel's
 * shapes with colors read from MainData and starts a storyboard resource whose key names the
 * panel. The only state carried from one call to the next is the one-slot Array_Storyboard, which
 * lets each call stop what the call before it started. Calls must come after construction, because
 * the named shapes exist only once InitializeComponent has run, and they touch WPF elements, so
 * they belong on the thread that owns the control.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace UC_Mystic_Light.Animation
{
    /// <summary>
    /// UC_Panel_TD2KB.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Panel_TD2KB : UserControl
    {
        System.Windows.Style StyleResource;

        /// <summary>
        /// One-slot holder for the storyboard that is currently running. SetStyleEffect writes slot
        /// 0 at the end of each call and reads every slot at the start of the next, so the previous
        /// animation is stopped before a new one begins. The slot starts null, so the first call
        /// has nothing to stop.
        /// </summary>
        Storyboard[] Array_Storyboard = new Storyboard[1];

        /// <summary>
        /// Milliseconds the calling thread pauses between stopping the old storyboard and
        /// rebuilding the panels. With the value 10, each call to SetStyleEffect blocks for at
        /// least 10 ms before it touches any panel, so lowering it shortens every switch and
        /// raising it lengthens every switch.
        /// </summary>
        int SleepTime = 10;

        /// <summary>
        /// Set once from the constructor argument. The initializer value is always replaced before
        /// any other member of the instance can run, so nothing in this class ever sees it.
        /// </summary>
        string token = "";

        /// <summary>
        /// Takes a token string and keeps it for the life of the control. The XAML is loaded before
        /// the token is stored, so every named element already exists by the time the constructor
        /// returns.
        /// </summary>
        public UC_Panel_TD2KB(string _token)
        {
            // Loads the XAML half of this partial class, which creates the named panels and shapes
            // (login_loading, keyboar1, Alert_Red and the rest) that SetStyleEffect reads and
            // writes. Without this call those fields would stay null, and the first Visibility
            // assignment in SetStyleEffect would fail.
            InitializeComponent();
            // Stored after the element tree is built. A failure inside InitializeComponent would
            // therefore leave the field at its initializer value, but the constructor would not
            // return in that case anyway.
            token = _token;
        }

        #region Method
        /// <summary>
        /// 設定風格
        /// </summary>
        public void SetStyleEffect(string EventMode, int profileIndex)
        {
            // EventMode picks which of the nineteen panels is shown, and profileIndex picks the
            // color row inside colors_ambilight for that event. This loop runs first so the
            // animation from the previous call stops before its panel is collapsed and its shapes
            // get new brushes. Otherwise it would keep driving properties on shapes that are being
            // reused. The array holds a single slot, so the loop body runs once.
            for (int i = 0; i < Array_Storyboard.Length; i++)
            {
                // Slot 0 is null until an earlier call found a storyboard. After that it holds
                // whatever TryFindResource returned last, which is null again when that lookup
                // failed. The check keeps Stop from being called on a null reference in either
                // case.
                if (Array_Storyboard[i] != null)
                {

                    // Stops the run that the parameterless Begin at the end of this method started
                    // on the previous call. Once stopped, the animated properties return to their
                    // non-animated values, so the new fills below are what the panel shows until
                    // the next storyboard begins.
                    Array_Storyboard[i].Stop();
                }
            }
            // Full opacity for every brush built below. Only red, green and blue come from the
            // profile data, so a stored color can never make a shape translucent through this
            // method. Color.FromArgb takes four bytes, so 255 is the top of its range, and the r,
            // g and b fields read later must also fit a byte.
            byte AmbilightEffect_Alpha = 255;
            // Blocks the calling thread for SleepTime milliseconds, which is 10 with the current
            // field value. This method touches WPF elements directly, so it runs on the UI thread,
            // and rendering and input wait for the same span.
            Thread.Sleep(SleepTime);
            // Every panel is collapsed before the switch so that at most one is visible
            // afterwards. Each case reveals exactly one panel, and an event matched by no case
            // leaves all nineteen hidden. Collapsed, unlike Hidden, also removes the panel from
            // layout, so the visible panel is not pushed aside by hidden ones.
            login_loading.Visibility = Visibility.Collapsed;
            // The collapse list must name the same panels that the cases reveal. A panel that is
            // revealed by a case but missing here would stay visible underneath the next event's
            // panel.
            level_up.Visibility = Visibility.Collapsed;
            Low_health_point.Visibility = Visibility.Collapsed;
            Alert.Visibility = Visibility.Collapsed;
            High_Level_NPC_detect.Visibility = Visibility.Collapsed;
            Head_shot.Visibility = Visibility.Collapsed;
            Restricted_Investigation_Eradication.Visibility = Visibility.Collapsed;
            Hunter.Visibility = Visibility.Collapsed;
            Warrior.Visibility = Visibility.Collapsed;
            Assassin.Visibility = Visibility.Collapsed;
            Health.Visibility = Visibility.Collapsed;
            cast_loot_epic.Visibility = Visibility.Collapsed;
            cast_animus_pulse1.Visibility = Visibility.Collapsed;
            cast_item_upgrade.Visibility = Visibility.Collapsed;
            cast_scout.Visibility = Visibility.Collapsed;
            Parry.Visibility = Visibility.Collapsed;
            debuff_poison.Visibility = Visibility.Collapsed;
            debuff_low_oxygen.Visibility = Visibility.Collapsed;
            debuff_death.Visibility = Visibility.Collapsed;
            // Key of the storyboard resource looked up after the switch. Each case sets it to the
            // text of its own first label; for example, "sta_level_up" is used for both
            // "sta_level_up" and "sta_in_combat".
            string StoryBoard_String="" ;
            // Maps many event strings onto a smaller set of panels by stacking case labels. The
            // matched label only chooses the panel and the storyboard; colors are still read from
            // the entry for the original EventMode. Matching is exact and case-sensitive, so
            // "Loading" or a string with a trailing space falls through every case.
            switch (EventMode)
            {
                // Twelve labels share the login_loading panel and the "loading" storyboard,
                // including the weather and map-state events. This case reads three colors, so
                // colors_ambilight[profileIndex] must hold indices 0, 1 and 2 for each of these
                // events. If that indexing throws, the method ends with every panel already
                // collapsed and the old storyboard already stopped.
                case "loading":
                case "login":
                case "debuff_fire":
                case "weather_day":
                case "weather_night":
                case "weather_rain":
                case "weather_fog":
                case "sta_in_map":
                case "sta_in_menu":
                case "sta_in_cutscene":
                case "sta_burn":
                case "sta_running":
                    {
                        // The storyboard key stays "loading" even when EventMode is "login" or
                        // "weather_rain". All twelve events therefore share one animation and
                        // differ only in the three fill colors each event stores.
                        StoryBoard_String ="loading";
                        login_loading.Visibility = Visibility.Visible;
                        // Color entry 0 goes to keyboar1, entry 1 to keyboar2 and entry 2 to
                        // keyboar3, one entry per shape in order. For example, a profile row of
                        // (255,0,0), (0,255,0), (0,0,255) gives an opaque red, green and blue
                        // shape, because alpha is fixed at 255 above. The lookup path
                        // MainData.lightobjEx_list[1].events[EventMode] is repeated for every
                        // channel of every brush in this method, so moving where colors live means
                        // changing each of these expressions.
                        keyboar1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        // Each assignment creates a new SolidColorBrush rather than changing the
                        // existing one. Calling again with the same event and a different
                        // profileIndex replaces all three brushes instead of altering them in
                        // place.
                        keyboar2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        // The third color is read only by this case. A row with just two entries
                        // works for every other case but fails for the twelve events listed above.
                        keyboar3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][2].b));
                        // Each case ends with break because C# does not let one case section fall
                        // into the next. The stacked labels above are the only way sections share
                        // code.
                        break;
                    }
                // "sta_in_combat" reuses the level_up panel and its storyboard. Two colors are
                // read, so the color row needs indices 0 and 1.
                case "sta_level_up":
                case "sta_in_combat":
                    {
                        StoryBoard_String ="sta_level_up";
                        level_up.Visibility = Visibility.Visible;
                        // keyboar3_R takes color 0 and keyboar3_W takes color 1. These are
                        // separate fields from keyboar3 in the loading case, so recoloring this
                        // panel never touches the loading panel's shapes.
                        keyboar3_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        // With a row of (255,0,0) then (255,255,255), keyboar3_R becomes opaque
                        // red and keyboar3_W becomes opaque white.
                        keyboar3_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));

                        break;
                    }
                // Only "sta_low_hp" reaches this case. Low_health_point is both the element made
                // visible and the element given a Fill, and it uses a single color from entry 0.
                case "sta_low_hp":
                    {
                        // The storyboard key matches the event string itself, so renaming the
                        // resource means changing both this key and the label above if the two are
                        // to stay equal.
                        StoryBoard_String ="sta_low_hp";
                        Low_health_point.Visibility = Visibility.Visible;
                        Low_health_point.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Alert needs two colors: entry 0 for Alert_Red and entry 1 for Alert_Orange.
                // Alert_Orange is assigned first, but the order does not matter because neither
                // assignment reads the other.
                case "sta_alert":
                    {
                        StoryBoard_String ="sta_alert";
                        Alert.Visibility = Visibility.Visible;
                        Alert_Orange.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        // For a row of (255,0,0) then (255,128,0), Alert_Red becomes opaque red
                        // and Alert_Orange opaque orange. Swapping the two entries in the profile
                        // swaps the shapes' colors without any change here.
                        Alert_Red.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // "sta_explosion" shares this panel. All four High_Level_NPC_detect shapes get the
                // same entry 0 color, so one color is enough and any second color in the row is
                // ignored here.
                case "sta_high_lv_npc":
                case "sta_explosion":
                    {
                        StoryBoard_String ="sta_high_lv_npc";
                        High_Level_NPC_detect.Visibility = Visibility.Visible;
                        // Each shape gets its own new brush object of equal color, so replacing
                        // one shape's brush later leaves the other three as they are.
                        High_Level_NPC_detect1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        High_Level_NPC_detect2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        High_Level_NPC_detect3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        High_Level_NPC_detect4.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Head shot paints three shapes from two colors: Head_shot_R from entry 0, while
                // Head_shot_W and Head_shot_line both take entry 1.
                case "sta_head_shot":
                    {
                        StoryBoard_String ="sta_head_shot";
                        Head_shot.Visibility = Visibility.Visible;
                        Head_shot_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Head_shot_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        // Head_shot_line repeats the entry 1 expression of the line above instead
                        // of sharing that brush, so it gets a separate brush with the same color.
                        Head_shot_line.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));

                        break;
                    }
                // Seven labels, including "basic_healing" and the three area events, use one panel
                // that, like Low_health_point, is itself the filled shape. The storyboard key
                // keeps the spelling "sta_restriected_area" exactly as written in the label, so a
                // resource keyed with any other spelling would not be found.
                case "sta_restriected_area":
                case "sta_investigation_area":
                case "sta_eradication_area":
                case "sta_sharpshooter":
                case "sta_demolitionist":
                case "sta_survivalist":
                case "basic_healing":
                    {
                        StoryBoard_String ="sta_restriected_area";
                        Restricted_Investigation_Eradication.Visibility = Visibility.Visible;
                        // One color from entry 0 fills the whole element. An event routed here
                        // needs only one entry in its color row.
                        Restricted_Investigation_Eradication.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Four labels share Hunter. Every hunter_Copy shape, hunter_Copy1 through
                // hunter_Copy20, receives the same entry 0 color, so this case needs only one
                // color in the row.
                case "basic_hunter":
                case "basic_chem_launcher":
                case "sta_enemy_detected":
                case "basic_buff":
                    {
                        StoryBoard_String ="basic_hunter";
                        Hunter.Visibility = Visibility.Visible;
                        // Shapes are named one by one rather than found by walking the panel's
                        // children. A shape added to the Hunter panel in XAML keeps its designed
                        // fill unless a matching assignment is added here.
                        hunter_Copy1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy4.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy5.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy6.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy7.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy8.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy9.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy10.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy11.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        // The list runs in numeric order up to hunter_Copy20, which makes it easy
                        // to check against the XAML that no numbered shape was skipped.
                        hunter_Copy12.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy13.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy14.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy15.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy16.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy17.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy18.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy19.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        hunter_Copy20.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Warrior splits its eight shapes by suffix: the four _W shapes take entry 1 and
                // the four _O shapes take entry 0, so the row needs both indices.
                case "basic_warrior":
                case "sta_bleed":
                case "basic_seeker_mine":
                case "basic_shooting":
                    {
                        StoryBoard_String ="basic_warrior";
                        Warrior.Visibility = Visibility.Visible;
                        Warrior_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Warrior_W1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        // The _Copy shapes get the same color as the shapes they are named after;
                        // the _W set is finished before the _O set begins.
                        Warrior_W_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Warrior_W1_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        // The entry 0 group starts here. With a row of (255,128,0) then
                        // (255,255,255), the _O shapes become opaque orange and the _W shapes
                        // opaque white.
                        Warrior_O.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Warrior_O1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Warrior_O_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Warrior_O1_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Six labels map to Assassin. Its fills read entries 0 and 1: every _W shape takes
                // entry 1, and each _R shape takes the entry written in its own assignment below,
                // so check them one by one before changing colors.
                case "basic_assassin":
                case "atk_assassinate":
                case "sta_shading":
                case "basic_assault_drone":
                case "sta_generic_damage":
                case "basic_explosive":
                    {
                        StoryBoard_String ="basic_assassin";
                        Assassin.Visibility = Visibility.Visible;
                        // Eight _W assignments come first, covering Assassin1 to Assassin6 plus
                        // the two _W_Copy shapes.
                        Assassin1_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin1_W_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin2_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin3_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin4_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin5_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin5_W_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin6_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));

                        // The _R group starts here after the _W group. With a row of (200,0,0)
                        // then (255,255,255), the _W shapes become opaque white and each _R shape
                        // assigned entry 0 becomes opaque red.
                        Assassin1_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Assassin1_R_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Assassin2_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Assassin3_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Assassin4_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Assassin5_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Assassin5_R_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Assassin6_R.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Health uses two shapes: Health_W from entry 1 and Health_O from entry 0.
                // "basic_hive" and "sta_healing" reuse both the panel and the "basic_health"
                // storyboard.
                case "basic_health":
                case "basic_hive":
                case "sta_healing":
                    {
                        StoryBoard_String = "basic_health";
                        Health.Visibility = Visibility.Visible;
                        // Health_W is painted before Health_O, but both are set before the
                        // storyboard is looked up, so the animation always starts on the new
                        // colors.
                        Health_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Health_O.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Loot, legend loot and victory events share cast_loot_epic. Its eight path_Copy
                // shapes, path_Copy9 to path_Copy16, all receive entry 0.
                case "cast_loot_epic":
                case "cast_loot_legend":
                case "sta_loot":
                case "sta_victory":
                    {
                        StoryBoard_String ="cast_loot_epic";
                        cast_loot_epic.Visibility = Visibility.Visible;
                        // The numbering starts at 9 because these are the shape names in the XAML.
                        // The eight assignments are identical except for the target.
                        path_Copy9.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy10.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy11.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy12.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy13.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy14.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy15.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        path_Copy16.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));

                        break;
                    }
                // "sta_elite_enemy" reuses the item upgrade panel. cast_item_upgrade_O gets entry
                // 0 and cast_item_upgrade_W gets entry 1.
                case "cast_item_upgrade":
                case "sta_elite_enemy":
                    {
                        StoryBoard_String ="cast_item_upgrade";
                        cast_item_upgrade.Visibility = Visibility.Visible;
                        cast_item_upgrade_O.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_item_upgrade_W.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        break;
                    }
                // The element collapsed and revealed is cast_animus_pulse1, while the fills go to
                // cast_animus_pulse and cast_animus_pulse_Copy. These are different fields, so
                // changing the visibility name in one place without the other would break the
                // case. Both shapes take entry 0.
                case "cast_animus_pulse":
                case "sta_reload":
                    {
                        // "sta_reload" plays the same "cast_animus_pulse" storyboard, differing
                        // only in the colors its own event stores.
                        StoryBoard_String ="cast_animus_pulse";
                        cast_animus_pulse1.Visibility = Visibility.Visible;
                        cast_animus_pulse.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_animus_pulse_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Only "cast_scout" reaches this case. All eight cast_scout_Copy shapes (the plain
                // one and 1 to 7) are given entry 0.
                case "cast_scout":
                    {
                        StoryBoard_String ="cast_scout";
                        cast_scout.Visibility = Visibility.Visible;
                        cast_scout_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy4.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy5.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy6.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        cast_scout_Copy7.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Parry covers six labels, including shock, blind and confuse. Parry1, Parry2,
                // Parry5 and Parry6 take entry 0, while Parry3 and Parry4 take entry 1.
                case "atk_parry":
                case "sta_shock":
                case "sta_blind":
                case "sta_ensnare":
                case "sta_confuse":
                case "sta_disrupt":
                    {
                        StoryBoard_String ="atk_parry";
                        Parry.Visibility = Visibility.Visible;
                        // The assignments are listed out of numeric order, which changes nothing
                        // because each one sets an independent shape.
                        Parry1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Parry3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Parry5.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Parry2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        Parry4.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        Parry6.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Poison has three shapes, all from entry 0, so a one-color row is enough for
                // "debuff_poison" and "sta_poison".
                case "debuff_poison":
                case "sta_poison":
                    {
                        StoryBoard_String ="debuff_poison";
                        debuff_poison.Visibility = Visibility.Visible;
                        poison1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        poison2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        poison3.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Low oxygen spreads two colors over four shapes. oxygenW1 and oxygenW1_Copy take
                // entry 1, and oxygenW1_Copy1 and oxygenW1_Copy2 take entry 0, even though all
                // four share the oxygenW1 prefix.
                case "debuff_low_oxygen":
                case "sta_death_water":
                    {
                        StoryBoard_String ="debuff_low_oxygen";
                        debuff_low_oxygen.Visibility = Visibility.Visible;
                        oxygenW1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        oxygenW1_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                        // The color switches from entry 1 to entry 0 here. For a row of (0,0,255)
                        // then (0,255,255), the first two shapes become opaque cyan and these last
                        // two opaque blue.
                        oxygenW1_Copy1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        oxygenW1_Copy2.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                                MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                        break;
                    }
                // Four death events share this panel. Unlike the other cases, this section has no
                // braces, which C# allows because it declares no local variables; the break below
                // still ends it.
                case "debuff_death":
                case "sta_death":
                case "sta_death_fire":
                case "sta_death_gas":
                    StoryBoard_String ="debuff_death";
                    debuff_death.Visibility = Visibility.Visible;
                    // deathR_1 and deathR_1_Copy take entry 0, and deathO_1_ and deathO_1__Copy
                    // take entry 1, alternating in the order written.
                    deathR_1.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    deathO_1_.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    deathR_1_Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].r,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].g,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][0].b));
                    deathO_1__Copy.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(AmbilightEffect_Alpha,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].r,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].g,
                            MainData.lightobjEx_list[1].events[EventMode].vfx_infos.colors_ambilight[profileIndex][1].b));
                    break;
            }

            // TryFindResource searches this control, its ancestors and then the application
            // resources for the key, returning null instead of throwing when nothing matches. The
            // as cast also yields null if the resource is not a Storyboard. The result overwrites
            // slot 0 even when it is null, so after a failed lookup the next call has nothing to
            // stop.
            Array_Storyboard[0] = (TryFindResource(StoryBoard_String) as Storyboard);
            // If no Storyboard is found under the key, the method ends with the chosen panel
            // visible and freshly colored but not animated.
            if (Array_Storyboard[0] != null)
            {
                // Begin with no arguments starts the storyboard on the targets it names itself.
                // The object stored in slot 0 is the one the next call passes to Stop, which halts
                // this run before any panel changes.
                Array_Storyboard[0].Begin();

            }

        }
        #endregion
    }
}
