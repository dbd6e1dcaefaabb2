using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using MLModule;
using MysticLight_AllDevice.Device;
using NORMEDEX;
using Xunit;

namespace AmbientLink.Tests
{
    /// <summary>
    /// The back end started once as App starts it, for all tests of BackEndTests (its lamp objects,
    /// board and watchers are static). Its world: a board, a GE73 keyboard, an MPG monitor, Hue
    /// bridge h1 (2 lights) and Nanoleaf controller n1 (4 panels) paired and on the network, h3/n3
    /// paired but gone, h2/n2 on the network but never paired, and a render endpoint at 0.5/0.25.
    /// </summary>
    public sealed class BackEnd : IDisposable
    {
        /// <summary>
        /// Registry subkey, relative to the project path that `Raw` also uses, where the game
        /// effect values (events, frames, keyboard and state bar) are written.
        /// </summary>
        public const string Data = @"SDKv2\DataTransformation";
        /// <summary>
        /// On a 64-bit OS "\Wow6432Node" is inserted after SOFTWARE; otherwise the path is SOFTWARE
        /// followed directly by the rest. It holds LED_Ambi_state, the value another lighting tool
        /// writes to take the lamps over.
        /// </summary>
        public static readonly string SharedKey = string.Format(@"SOFTWARE{0}\PELRAVEL\LED_Sync", Environment.Is64BitOperatingSystem ? @"\Wow6432Node" : "");
        /// <summary>
        /// Tests restore the world from this array after changing it. `ServiceTests.Describe`
        /// replaces a line by its second word, and `AudioSceneFollowsThePeakLevel` swaps only the
        /// line that starts with "audio".
        /// </summary>
        public static readonly string[] Description =
        {
            "board MS-7B17", "hid 1462 7B17", "hid 1038 1122", "hid 1038 1126", "hue h1 127.0.0.2 released 2", "hue h2 127.0.0.4 released",
            "nanoleaf n1 127.0.0.3 released 4", "nanoleaf n2 127.0.0.5 released", "audio 0.5 0.25",
        };

        public readonly StandInWorld World = new StandInWorld(Description);
        /// <summary>
        /// `ServiceTests` calls `ReConnectHue` on this handle; `Dispose` closes it.
        /// </summary>
        public readonly CGame_SyncHandle Handle;
        /// <summary>The hardware log up to the replay of the saved mode.</summary>
        public readonly string[] StartLog;

        /// <summary>
        /// Every registry value is seeded before `CGame_SyncHandle` is constructed, so the back end
        /// starts from this saved state and not from whatever an earlier run left behind.
        /// </summary>
        public BackEnd()
        {
            // The key order h1 then h3 matters, because the forget test removes position 1.
            Set("LED", "Ambi_HueInfos", "{\"h1\":{\"id\":\"h1\",\"save\":true},\"h3\":{\"id\":\"h3\",\"save\":true}}");
            Set("LED", "Ambi_NanoleafInfos", "{\"n1\":{\"id\":\"n1\",\"save\":true},\"n3\":{\"id\":\"n3\",\"save\":true}}");
            // The mode the service saved: 10, the rainbow scene.
            Set("SDKv2", "CommandSDK", "{\"imode_select\":10,\"dicphilips_select_side\":{}}");
            // Command values are emptied, since "" is what `Command` treats as nothing pending.
            foreach (string name in new[] { "Ambi_Mode", "Ambi_DiscoverSet", "Ambi_HueRemove", "Ambi_NanoleafRemove", "Ambi_NanoleafXYOffset" })
                Set("LED", name, "");
            Set("SDKv2", "GameSync", "");
            // An empty state means no other tool holds the lamps at start;
            // `AnotherToolTakingOverTurnsTheLampsOff` writes a name here.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SharedKey))
                key.SetValue("LED_Ambi_state", "");
            // The log must be set before the handle is constructed.
            App.LogMessage = new Class_LogMessage("NORMEDEX", AppDomain.CurrentDomain.BaseDirectory);
            Handle = new CGame_SyncHandle();
            // Blocks for up to 20 s until the saved rainbow has reached n1, so `StartLog` is read
            // only after the replay, before any test's `Settled` clears the world's log.
            World.WaitFor(20000, "Nanoleaf n1 SetRainbow");
            StartLog = World.Log;
        }

        /// <summary>
        /// A `byte[]` is written as a binary value (the dynamic frames); anything else is written
        /// as a string.
        /// </summary>
        public static void Set(string subKey, string name, object value)
        {
            CRegistry.SetKeyValue(subKey, name, value, value is byte[] ? RegistryValueKind.Binary : RegistryValueKind.String);
        }

        /// <summary>
        /// Returns the value as stored, or null when the subkey is missing; the short-frame test
        /// uses it to see the binary value emptied.
        /// </summary>
        public static object Raw(string subKey, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CRegistry.PELRAVEL_Project_Path + @"\" + subKey))
                return key == null ? null : key.GetValue(name);
        }

        /// <summary>
        /// The world once what an earlier test set going has reached the hardware (and a board
        /// write's 500 ms hold has ended): the log quiet for 600 ms, then cleared.
        /// </summary>
        public StandInWorld Settled()
        {
            // Starting `lines` at -1 forces the first pass to run. For example, with 5 lines the
            // first pass records 5 and sleeps; if the count is still 5 afterwards the loop ends
            // after one quiet 600 ms. A log that keeps growing still stops after 10 passes, about
            // 6 s.
            for (int lines = -1, n = 0; lines != World.Log.Length && n < 10; n++)
            {
                lines = World.Log.Length;
                Thread.Sleep(600);
            }
            // Cleared so that `WaitFor` and `DoesNotContain` in the test only judge lines written
            // from now on.
            World.ClearLog();
            return World;
        }

        public void Dispose()
        {
            // The handle is closed before the world it talks to is disposed.
            Handle.Close();
            World.Dispose();
        }
    }

    /// <summary>The tests that share the one started back end.</summary>
    [CollectionDefinition("BackEnd")]
    public class BackEndCollection : ICollectionFixture<BackEnd> {}

    /// <summary>The back end's jobs: inputs written as a game, the UI or another lighting tool writes them.</summary>
    [Collection("BackEnd")]
    public class BackEndTests
    {
        const string Data = BackEnd.Data;
        readonly BackEnd backEnd;
        readonly StandInWorld world;

        /// <summary>
        /// xunit builds this class anew for each test, so `Settled` runs before every test.
        /// </summary>
        public BackEndTests(BackEnd backEnd)
        {
            this.backEnd = backEnd;
            world = backEnd.Settled();
        }

        [Fact]
        public void StartReplaysTheSavedMode()
        {
            // The arguments come from the saved `imode_select` of 10 written in the fixture.
            Assert.Contains("Hue h1 SetRainbow([1 2],0,10,1,1)", backEnd.StartLog);
            Assert.Contains("Nanoleaf n1 SetRainbow([1 2 3 4],0,10,1,1)", backEnd.StartLog);
        }

        [Fact]
        public void VfxEventsDriveLampsAndBoard()
        {
            // Type 2, id 2 gives the three lamp colours as a breath; the board gets `Vfx`'s fixed
            // colour 1,2,3.
            Vfx(2, 0x02, 0x100000, 0x001000, 0x000010);
            Lamps("SetBreath", "#100000,#001000,#000010,2,15,1,1");
            Board(AllDevice.Enum_Styles.AnimusLogin, 1, 2, 3);

            // Only the first colour reaches h1's flash, while n1's wave uses the first two.
            Vfx(3, 0x04, 0x200000, 0x002000);
            world.WaitFor("Hue h1 SetFlash([1 2],#200000,13,1,1,5)");
            world.WaitFor("Nanoleaf n1 SetWaveEx([1 2 3 4],#200000,#002000,15,4,1,1)");
            Board(AllDevice.Enum_Styles.debuff_death, 1, 2, 3);

            // An event with no lamp colours turns the lamps black and the board off.
            Vfx(2, 0x01);
            Lamps("SetColor", "#000000,5,0,0,1");
            Board(AllDevice.Enum_Styles.Off, 0, 0, 0);

            // The clear puts the board back to the last dynamic colour, black after "none".
            Vfx(2, 0xFF);
            Lamps("SetClear", "");
            Board(AllDevice.Enum_Styles.StaticWithOutKeyboard, 0, 0, 0);
        }

        [Fact]
        public void DynamicFramesColourLampsAndTheIdleBoard()
        {
            // The "none" event first leaves the board idle, so the frame's base colour can reach
            // it.
            Vfx(2, 0x01);
            // h1 gets the base colour 1,2,3 on both lights. n1 gets the frame's two colours, each
            // on two of its four panels.
            Frame(1, 2, 3, 0x100000, 0x001000);
            world.WaitFor("Hue h1 setDynamicLight([1 2],[#010203 #010203],2)");
            world.WaitFor("Nanoleaf n1 setDynamicLight([1 2 3 4],[#100000 #100000 #001000 #001000],2)");
            Board(AllDevice.Enum_Styles.StaticWithOutKeyboard, 1, 2, 3);
        }

        [Fact]
        public void DynamicFrameShorterThanItsColourCountIsDropped()
        {
            // The header declares 5 colours, so the full frame is 9 + 15 = 24 bytes. Cutting 3
            // bytes leaves 21, enough for only 4 colours.
            byte[] shortFrame = MakeFrame(9, 9, 9, 0x0A0A0A, 0x0A0A0A, 0x0A0A0A, 0x0A0A0A, 0x0A0A0A);
            BackEnd.Set(Data, "DynamicEffectData", shortFrame.Take(shortFrame.Length - 3).ToArray());
            // The back end empties the binary value when it takes the frame, even though it draws
            // nothing from it.
            Assert.True(StandInWorld.Eventually(() => (BackEnd.Raw(Data, "DynamicEffectData") as byte[])?.Length == 0), "frame not taken");
            Frame(1, 2, 4, 0x300000);
            // One colour on four panels appears on every panel. The assertion below checks that
            // neither the short frame's colours nor its base colour 9,9,9 were ever drawn.
            world.WaitFor("Nanoleaf n1 setDynamicLight([1 2 3 4],[#300000 #300000 #300000 #300000],2)");
            Assert.DoesNotContain(world.Log, l => l.Contains("#0A0A0A") || l.Contains("#090909"));
        }

        [Fact]
        public void PerKeyColoursHoldTheKeyboardUntilAnEmptyList()
        {
            // Key 65 appears in GE73's free list as 4 followed by the key's r, g, b.
            Command(Data, "KeyboardEffectData", "{\"keycolors\":[{\"key\":65,\"r\":9,\"g\":8,\"b\":7}]}");
            world.WaitFor("GE73 Set_Keyboard_SyncColor_Free([4 9 8 7])");
            // The empty list releases the keyboard, so the clear event that follows reaches it
            // again.
            Command(Data, "KeyboardEffectData", "{\"keycolors\":[]}");
            // Handed back: the clear event blanks the keyboard again.
            Vfx(2, 0xFF);
            world.WaitFor("GE73 Set_Keyboard_SyncColor_All(0,0,0)");
        }

        [Fact]
        public void HpBarShowsTheGameState()
        {
            // Eight bytes, base64-encoded, reach the MPG monitor unchanged with 255.
            string bar = Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            Command(Data, "StateBarEffectData", "{\"enable\":true,\"data\":\"" + bar + "\"}");
            world.WaitFor("MPG Set_SyncColor_Free([1 2 3 4 5 6 7 8],255)");
            // Turned off again because later tests share this back end.
            Command(Data, "StateBarEffectData", "{\"enable\":false}");
        }

        [Fact]
        public void GameSyncOffStopsVfxAndOnLetsItThrough()
        {
            // The finally block turns GameSync back on even if `Vfx`'s assertion fails, since
            // every later test needs it on.
            Command("SDKv2", "GameSync", "OFF");
            try
            {
                // The event is still taken (its value set to "") but is not drawn.
                Vfx(2, 0x02, 0x0A0B0C, 0x0A0B0C, 0x0A0B0C);
            }
            finally
            {
                Command("SDKv2", "GameSync", "ON");
            }
            Vfx(2, 0x02, 0x400000, 0x004000, 0x000040);
            Lamps("SetBreath", "#400000,#004000,#000040,2,15,1,1");
            // Checked after the second event has shown, so the first had time to show and did not.
            Assert.DoesNotContain(world.Log, l => l.Contains("#0A0B0C"));
        }

        [Fact]
        public void BreathingAndRainbowScenesThenModeOffAndOn()
        {
            // Each `Ambi_Mode` name selects a scene, and the expected lines show that scene's
            // calls.
            Command("LED", "Ambi_Mode", "rdbSky");
            Lamps("SetBreath", "#E19600,#FFC000,#FFFFFF,4,7,1,1");
            Command("LED", "Ambi_Mode", "rdbClub");
            Lamps("SetRainbow", "1,5,1,1");
            Command("LED", "Ambi_Mode", "ModeOff");
            Lamps("SetColor", "#000000,5,0,0,1");
            // Without this clear, the rainbow from rdbClub would already satisfy the `ModeOn`
            // check.
            world.ClearLog();
            Command("LED", "Ambi_Mode", "ModeOn");
            Lamps("SetRainbow", "1,5,1,1");
        }

        [Fact]
        public void AudioSceneFollowsThePeakLevel()
        {
            try
            {
                Command("LED", "Ambi_Mode", "rdbAudio");
                Lamps("SetClear", "");
                DynamicColour("#7F4000");
                // Raising the audio line from 0.5/0.25 to 1/0.75 takes the colour from #7F4000 to
                // #FF8000.
                world.Rewrite(BackEnd.Description.Select(l => l.StartsWith("audio") ? "audio 1 0.75" : l));
                DynamicColour("#FF8000");
            }
            finally
            {
                // The mode and the world are both restored, so later tests start without audio.
                Command("LED", "Ambi_Mode", "ModeOff");
                world.Rewrite(BackEnd.Description);
            }
        }

        [Fact]
        public void MovieSceneFollowsTheScreen()
        {
            // The screen is painted before the mode is chosen, so the first colour the scene reads
            // is already known.
            using (var screen = new RootWindow())
            {
                try
                {
                    screen.Paint(0x204060);
                    Command("LED", "Ambi_Mode", "rdbMovie");
                    DynamicColour("#204060");
                    screen.Paint(0x603000);
                    DynamicColour("#603000");
                }
                finally
                {
                    Command("LED", "Ambi_Mode", "ModeOff");
                }
            }
        }

        [Fact]
        public void DiscoverySavesTheBridgesAndControllersFound()
        {
            Command("LED", "Ambi_DiscoverSet", "SetHueDiscover");
            Saved("Ambi_HueInfos", "\"h2\":{\"id\":\"h2\",\"instance\":\"127.0.0.4\"");
            Command("LED", "Ambi_DiscoverSet", "SetNanoleafDiscover");
            Saved("Ambi_NanoleafInfos", "\"n2\":{\"id\":\"n2\",\"instance\":\"127.0.0.5\"");
        }

        [Fact]
        public void NanoleafOffsetReachesTheControllerAndIsSaved()
        {
            // Offsets may be negative; the JSON value is passed to the controller as it is.
            Command("LED", "Ambi_NanoleafXYOffset", "{\"id\":\"n1\",\"x_offset\":10,\"y_offset\":-20}");
            world.WaitFor("Nanoleaf n1 setControllerOffset(10,-20)");
            Saved("Ambi_NanoleafInfos", "\"x_offset\":10,\"y_offset\":-20");
        }

        [Fact]
        public void ForgettingRemovesTheSavedBridgeAndController()
        {
            // Position 1 of each saved list is the one that has gone from the network.
            Command("LED", "Ambi_HueRemove", "1");
            // Waits until h3 has gone, then checks that h1 was kept rather than the whole list
            // emptied.
            Assert.True(StandInWorld.Eventually(() => !CRegistry.GetKeyValue("LED", "Ambi_HueInfos").Contains("\"h3\"")), "h3 still saved");
            Saved("Ambi_HueInfos", "\"h1\":");
            Command("LED", "Ambi_NanoleafRemove", "1");
            Assert.True(StandInWorld.Eventually(() => !CRegistry.GetKeyValue("LED", "Ambi_NanoleafInfos").Contains("\"n3\"")), "n3 still saved");
            Saved("Ambi_NanoleafInfos", "\"n1\":");
        }

        [Fact]
        public void AnotherToolTakingOverTurnsTheLampsOff()
        {
            // Any name other than "" here counts as another tool taking over, and the lamps go
            // black.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(BackEnd.SharedKey))
                key.SetValue("LED_Ambi_state", "OtherTool");
            Lamps("SetColor", "#000000,5,0,0,1");
        }

        /// <summary>Writes a command and waits until the back end has taken it (set it back to "").</summary>
        static void Command(string subKey, string name, string value)
        {
            BackEnd.Set(subKey, name, value);
            // A command that is never taken fails with its current value in the message.
            Assert.True(StandInWorld.Eventually(() => CRegistry.GetKeyValue(subKey, name) == ""), name + " = " + value + " not taken: " + CRegistry.GetKeyValue(subKey, name));
        }

        /// <summary>A game event of profile 0: board colour 1,2,3 with SSE index 1, lamp colours as given.</summary>
        static void Vfx(int type, int id, params int[] lampColours)
        {
            // The id is written in decimal, so 0xFF becomes 255. `colors` holds one profile with
            // the single board colour, and `colors_ambilight` holds the lamp colours in order.
            Command(Data, "EventEffectData", "{\"type\":" + type + ",\"vfx_id\":" + id + ",\"current_profile\":0,\"colors\":[[" + Rgb(0x010203) +
                "]],\"colors_ambilight\":[[" + string.Join(",", lampColours.Select(Rgb)) + "]],\"profiles\":[1]}");
        }

        static string Rgb(int c)
        {
            // Shifting without a mask assumes c is at most 0xFFFFFF. For example, 0x010203 gives r
            // 1, g 2, b 3.
            return "{\"r\":" + (c >> 16) + ",\"g\":" + (c >> 8 & 0xFF) + ",\"b\":" + (c & 0xFF) + "}";
        }

        /// <summary>A frame as games send it: mode 2 in byte 2, base colour, colour count, colours.</summary>
        static byte[] MakeFrame(byte r, byte g, byte b, params int[] colours)
        {
            // The base colour sits at bytes 5–7 and the count at byte 8. From byte 9 each colour
            // takes three bytes in r, g, b order, so two colours make a 15-byte frame.
            return new byte[] { 20, 98, 2, 65, 67, r, g, b, (byte)colours.Length }
                .Concat(colours.SelectMany(c => new[] { (byte)(c >> 16), (byte)(c >> 8), (byte)c })).ToArray();
        }

        static void Frame(byte r, byte g, byte b, params int[] colours)
        {
            // Does not wait for the frame to be taken; callers wait for its drawing instead.
            BackEnd.Set(Data, "DynamicEffectData", MakeFrame(r, g, b, colours));
        }

        void Lamps(string call, string args)
        {
            // h1's lights are [1 2] and n1's panels are [1 2 3 4]. With empty args the comma is
            // left out, as in "Hue h1 SetClear([1 2])".
            world.WaitFor("Hue h1 " + call + "([1 2]" + (args == "" ? "" : "," + args) + ")");
            world.WaitFor("Nanoleaf n1 " + call + "([1 2 3 4]" + (args == "" ? "" : "," + args) + ")");
        }

        void DynamicColour(string colour)
        {
            world.WaitFor("Hue h1 setDynamicLight([1 2],[" + colour + " " + colour + "],2)");
            world.WaitFor("Nanoleaf n1 setDynamicLight([1 2 3 4],[" + string.Join(" ", Enumerable.Repeat(colour, 4)) + "],2)");
        }

        /// <summary>The style and colour the board last took (AllDevice's DemoSync record under the root).</summary>
        static void Board(AllDevice.Enum_Styles style, int r, int g, int b)
        {
            // Compared as a prefix ending in a comma, so any later fields of the record are
            // ignored and "R":1 cannot match "R":10. The style is written as its integer enum
            // value.
            string expected = "{\"Style\":" + (int)style + ",\"DeviceNumber\":0,\"R\":" + r + ",\"G\":" + g + ",\"B\":" + b + ",";
            Assert.True(StandInWorld.Eventually(() => CRegistry.GetKeyValue("", "Value").StartsWith(expected)), "board: " + CRegistry.GetKeyValue("", "Value"));
        }

        static void Saved(string name, string part)
        {
            // A substring match, so other saved fields around the part do not matter.
            Assert.True(StandInWorld.Eventually(() => CRegistry.GetKeyValue("LED", name).Contains(part)), name + ": " + CRegistry.GetKeyValue("LED", name));
        }
    }

    /// <summary>
    /// The X screen's root window in one colour. The connection stays open meanwhile: an X server
    /// started by xvfb-run resets (black root) when its last client disconnects.
    /// </summary>
    sealed class RootWindow : IDisposable
    {
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] static extern int XSetWindowBackground(IntPtr display, IntPtr window, UIntPtr pixel);
        [DllImport("libX11")] static extern int XClearWindow(IntPtr display, IntPtr window);
        [DllImport("libX11")] static extern int XSync(IntPtr display, bool discard);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// A null name makes Xlib use the DISPLAY environment variable; the result is zero when no
        /// display can be opened.
        /// </summary>
        readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

        public void Paint(uint rgb)
        {
            // The display is checked here rather than at construction, so creating a `RootWindow`
            // without X does not throw.
            Assert.True(display != IntPtr.Zero, "no X display (run under xvfb-run)");
            IntPtr root = XDefaultRootWindow(display);
            XSetWindowBackground(display, root, (UIntPtr)rgb);
            // Repaints the root with its new background.
            XClearWindow(display, root);
            // Waits until the server has handled the requests, so the colour is on screen before
            // the test goes on.
            XSync(display, false);
        }

        public void Dispose()
        {
            // Closes only a display that was actually opened.
            if (display != IntPtr.Zero)
                XCloseDisplay(display);
        }
    }
}

namespace AmbientLink.Tests
{
    /// <summary>
    /// Not in the "BackEnd" collection: it builds its own world and handle and never uses the
    /// shared fixture.
    /// </summary>
    public class BackEndCloseTests
    {
        [Fact]
        public void ClosedBackEndNoLongerTakesCommands()
        {
            using (var world = new StandInWorld(BackEnd.Description))
            {
                BackEnd.Set("LED", "Ambi_Mode", "");
                App.LogMessage = new Class_LogMessage("NORMEDEX", AppDomain.CurrentDomain.BaseDirectory);
                // The handle is closed straight after it is built, so any watchers it started
                // should already be stopped.
                new CGame_SyncHandle().Close();
                BackEnd.Set("LED", "Ambi_Mode", "rdbSky");
                // Eventually must time out after 1000 ms with the value still set; a value that
                // becomes "" means something took it.
                Assert.False(StandInWorld.Eventually(() => CRegistry.GetKeyValue("LED", "Ambi_Mode") == "", 1000), "a stopped watcher took Ambi_Mode");
                // Cleared again so rdbSky is not left pending as a command.
                BackEnd.Set("LED", "Ambi_Mode", "");
            }
        }
    }
}
