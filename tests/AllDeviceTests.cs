/*
 * Exercises AllDevice end to end against a StandInWorld built from device descriptor strings. Each
 * test drives AllDevice through its public calls, then reads the text lines each device driver
 * writes to world.Log, waiting on them with WaitFor or Eventually. Helpers start AllDevice and
 * clear the log first, so assertions see only what the test itself caused. Absence checks sleep
 * before asserting, because the writes arrive asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Script.Serialization;
using MLModule;
using MysticLight_AllDevice.Device;
using Xunit;

namespace AmbientLink.Tests
{
    /// <summary>The device library's jobs, through AllDevice as the back end calls it.</summary>
    public class AllDeviceTests
    {
        /// <summary>
        /// Log prefixes for the GK50LP keyboard and the board's own HID device, used where a line
        /// must be matched by device and content together.
        /// </summary>
        const string GK50LP = "hid 0DB0:0B5B", Board7B17 = "hid 1462:7B17";

        /// <summary>
        /// A board plus five HID devices. The tests expect this set to bring up the GM50, GE73, MPG
        /// and GK50LP drivers, and to leave GH70 and B926 idle.
        /// </summary>
        static readonly string[] BoardKeyboardsMouseMonitor =
        {
            "board MS-7B17", "hid 1462 7B17", "hid 0DB0 0B5B", "hid 1038 1122", "hid 0DB0 0D50", "hid 1038 1126",
        };

        /// <summary>
        /// Returns an initialised AllDevice with the log emptied, so init traffic cannot satisfy a
        /// later WaitFor or break a DoesNotContain.
        /// </summary>
        static AllDevice Started(StandInWorld world)
        {
            var all = new AllDevice();
            all.Init_AllDevice();
            world.ClearLog();
            return all;
        }

        [Fact]
        public void InitOpensThePresentDevicesAndCloseReleasesThem()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = new AllDevice();
                all.Init_AllDevice();
                world.WaitFor("GM50 Init(1)");
                world.WaitFor("GE73 Init()");
                world.WaitFor("MPG Init()");
                // Drivers whose devices are absent from the world must not be touched at all.
                Assert.DoesNotContain(world.Log, l => l.StartsWith("GH70") || l.StartsWith("B926"));

                all.Close_AllDevice();
                // Close must reach the board API and each opened device, not just stop the style
                // loop.
                world.WaitFor("MBAPI_x86 CloseLEDControl(False)");
                world.WaitFor("GM50 CloseDevice()");
                world.WaitFor("MPG CloseDevice(255)");
            }
        }

        /// <summary>
        /// Each row gives a style, the mouse line expected and the prefix of the notebook keyboard
        /// line. Off is checked as static black on both.
        /// </summary>
        [Theory]
        [InlineData("static", "GM50 Static(10,20,30)", "GE73 Set_Keyboard_SyncColor_All(10,20,30)")]
        [InlineData("breath", "GM50 Breath(10,20,30)", "GE73 Style_Keyboard_Breathe(")]
        [InlineData("flashing", "GM50 Flashing(10,20,30)", "GE73 Style_Keyboard_Flashing(")]
        [InlineData("rainbow", "GM50 Rainbow()", "GE73 Style_Keyboard_RainbowWave(")]
        [InlineData("off", "GM50 Static(0,0,0)", "GE73 Set_Keyboard_SyncColor_All(0,0,0)")]
        public void DeviceStylesReachEveryDevice(string style, string mouse, string notebookKeyboard)
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                switch (style)
                {
                    case "static": all.Set_Style_Static(0, 10, 20, 30); break;
                    case "breath": all.Set_Style_Breath(0, 10, 20, 30); break;
                    case "flashing": all.Set_Style_Flashing(0, 10, 20, 30); break;
                    case "rainbow": all.Set_Style_Rainbow(0); break;
                    case "off": all.Set_Style_Off(); break;
                }
                world.WaitFor(mouse);
                world.WaitFor(notebookKeyboard);
                // The board is reached two ways, through its HID feature report and through the
                // MBAPI LEDControl call.
                world.WaitFor(Board7B17, "SetFeature(52");
                world.WaitFor("MBAPI_x86 LEDControl(21)");
                // Any monitor line is enough here; only delivery is checked.
                world.WaitFor("MPG ");
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void StaticSplitsBetweenKeyboardsAndTheRest()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                // The keyboards are excluded from this call, while the mouse still gets the
                // colour.
                all.Set_Style_StaticWithOutKeyboard(0, 1, 2, 3);
                world.WaitFor("GM50 Static(1,2,3)");
                // Wait before the absence check so a late keyboard write would have time to show
                // up.
                Thread.Sleep(300);
                Assert.DoesNotContain(world.Log, l => l.StartsWith("GE73") || l.StartsWith(GK50LP));

                world.ClearLog();
                // The keyboard-only call is the inverse, and the mouse must stay untouched. The
                // last three bytes of the GK50LP report carry the colour 4,5,6.
                all.Set_LED_Static_Keyboard_Thread(0, 4, 5, 6);
                world.WaitFor("GE73 Set_Keyboard_SyncColor_All(4,5,6)");
                world.WaitFor(GK50LP, "00 C0 00 00 00 04 05 06");
                Thread.Sleep(300);
                Assert.DoesNotContain(world.Log, l => l.StartsWith("GM50"));
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void LevelUpRampsUpFadesOutAndEndsBlack()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                // The last argument, 3, reappears as the GE73 LevelUp argument. The other devices
                // are expected to animate red 250 through the GM50 Static frames.
                all.Set_Style_LevelUp(250, 125, 0, 3);
                world.WaitFor("GE73 Style_Keyboard_LevelUp(3)");
                // Three black frames, within 8 seconds, mark the end of the animation.
                Assert.True(StandInWorld.Eventually(() => world.Log.Count(l => l == "GM50 Static(0,0,0)") >= 3, 8000), "ends black");
                // Substring(12) drops "GM50 Static(", so "GM50 Static(250,125,0)" yields red 250.
                List<int> reds = world.Log.Where(l => l.StartsWith("GM50 Static(")).Select(l => int.Parse(l.Substring(12).Split(',')[0])).ToList();
                int peak = reds.IndexOf(reds.Max());
                Assert.Equal(250, reds[peak]);
                // The peak must be 250 and come after a lower first frame, which shows a rise
                // rather than a jump.
                Assert.True(peak > 0 && reds[0] < 250, "ramps up: " + string.Join(" ", reds));
                // At least four partial values after the peak show a gradual fade, not a cut to
                // black.
                Assert.True(reds.Skip(peak + 1).Count(r => r > 0 && r < 250) >= 4, "fades out: " + string.Join(" ", reds));
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void PerKeyColoursGoToTheKeyboardAndAnEmptyListBlanksIt()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                // Per-key colours are accepted only in hot-key mode; the final assertion of
                // HotKeyModeKeepsStylesOffTheKeyboards shows false is returned otherwise.
                all.IsHotKeyWorking = true;
                // Windows virtual key 0x41 (A) is translated to the keyboard's own key code, which
                // then appears in the report.
                byte keyA = MysticLight_AllDevice.Device.Keyboard.GK50LP.Class_GK50LP.KeyMatrix.WindowsKeyToGE73KeyConverter[0x41];
                Assert.True(all.Set_Color_PerKeyRGB(0, new List<AllDevice.KeyAndRGB> { new AllDevice.KeyAndRGB { key = 0x41, r = 255, g = 0, b = 7 } }));
                // The colour 255,0,7 shows up as FF 00 07 after the translated key.
                world.WaitFor(GK50LP, "00 C0 01 01 00 " + keyA.ToString("X2") + " FF 00 07");

                world.ClearLog();
                // An empty list blanks both keyboards instead of being ignored.
                all.Set_Color_PerKeyRGB(0, new List<AllDevice.KeyAndRGB>());
                world.WaitFor(GK50LP, "00 C0 00 00 00 00 00 00");
                world.WaitFor("GE73 Set_Keyboard_SyncColor_All(0,0,0)");
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void PerKeySyncPastThe55thKeyStaysASyncUpdate()
        {
            using (var world = new StandInWorld("hid 0D22 0B80"))
            {
                var keyboard = new MysticLight_AllDevice.Device.Keyboard.GK80.GK7080();
                // The keyboard driver is used directly, with no AllDevice involved.
                Assert.True(keyboard.Init(MysticLight_AllDevice.Device.Keyboard.GK80.GK7080.PID_GK80));
                world.ClearLog();
                // Sixty all-zero rows go past the 55th key. The report must keep the 0B-marked
                // sync form, and no 06-marked report may appear.
                keyboard.Set_Keyboard_SyncColor_Free(new byte[60, 4]);
                Assert.Contains(world.Log, l => l.Contains("SetFeature(01 EA 18 78 0B"));
                Assert.DoesNotContain(world.Log, l => l.Contains(" 78 06 "));
            }
        }

        [Fact]
        public void HotKeyModeKeepsStylesOffTheKeyboards()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                all.IsHotKeyWorking = true;
                // Wait so any write triggered by switching the mode lands before the log is
                // cleared.
                Thread.Sleep(300);
                world.ClearLog();
                all.Set_Style_Static(0, 9, 9, 9);
                world.WaitFor("GM50 Static(9,9,9)");
                Thread.Sleep(300);
                // While hot keys are active, styles skip both keyboards; the mouse still changes.
                Assert.DoesNotContain(world.Log, l => l.StartsWith(GK50LP) || l.StartsWith("GE73 Set_Keyboard_SyncColor_All"));
                all.IsHotKeyWorking = false;
                // With hot-key mode off, the call is refused even for an empty list.
                Assert.False(all.Set_Color_PerKeyRGB(0, new List<AllDevice.KeyAndRGB>()));
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void HpBarFramesGoToTheMonitorWhichStylesThenSkip()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                all.IsHpBarWorking = true;
                // The bytes reach the monitor unchanged, together with a second argument of 255.
                Assert.True(all.Set_Color_HpBarRGB(0, new byte[] { 1, 255, 0, 0, 2, 0, 255, 0 }));
                world.WaitFor("MPG Set_SyncColor_Free([1 255 0 0 2 0 255 0],255)");

                world.ClearLog();
                all.Set_Style_Static(0, 8, 8, 8);
                world.WaitFor("GM50 Static(8,8,8)");
                Thread.Sleep(300);
                // In HP-bar mode, styles leave the monitor alone.
                Assert.DoesNotContain(world.Log, l => l.StartsWith("MPG"));
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void TheCurrentStyleIsPublishedInTheRegistry()
        {
            using (var world = new StandInWorld(BoardKeyboardsMouseMonitor))
            {
                var all = Started(world);
                all.Set_Style_Breath(0, 11, 22, 33);
                // The style is stored as JSON and read back into DemoSync, which holds the style
                // number and its colour.
                var record = new JavaScriptSerializer().Deserialize<AllDevice.DemoSync>(CRegistry.GetKeyValue("", "Value"));
                Assert.Equal((int)AllDevice.Enum_Styles.Breath, record.Style);
                Assert.Equal(new byte[] { 11, 22, 33 }, new[] { record.R, record.G, record.B });
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void ADevicePluggedInAfterStartIsOpenedAndLit()
        {
            // Only two devices are present at start, so the GE73 driver is not yet open.
            using (var world = new StandInWorld("board MS-7B17", "hid 0DB0 0D50"))
            {
                var all = Started(world);
                // A device arriving after init must be opened without restarting AllDevice.
                world.Add("hid 1038 1122");
                world.WaitFor("GE73 Init()");
                // Every AllDevice made so far handles the arrival in turn, this one last.
                Assert.True(StandInWorld.Eventually(() =>
                {
                    // Retried until the new keyboard shows the colour or 15 seconds pass; a single
                    // attempt could land before this instance has handled the arrival.
                    all.Set_Style_Static(0, 7, 7, 7);
                    Thread.Sleep(400);
                    return world.Log.Contains("GE73 Set_Keyboard_SyncColor_All(7,7,7)");
                }, 15000));
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void ProDramIsDrivenByItsOwnFlag()
        {
            // A memory module descriptor in place of HID devices; a board style must reach the
            // module's own driver.
            using (var world = new StandInWorld("board MS-7B17", "dram 0xA0 CORSAIR CMW16GX4M2C3200C16"))
            {
                var all = Started(world);
                all.Set_Style_Static(0, 5, 6, 7);
                world.WaitFor("CORSAIR_Vengeance_Pro Style_Static(5,6,7)");
                all.Close_AllDevice();
            }
        }

        [Fact]
        public void HyperXModuleInTheSecondSlotPairIsFound()
        {
            using (var world = new StandInWorld("board MS-7B17", "dram 0xA6 KINGSTON HX432C16PB3A/8"))
            {
                var all = Started(world);
                all.Set_Style_Static(0, 5, 6, 7);
                // Only the start of the SMBus call is matched. Its appearance shows the module at
                // this address was found and driven.
                world.WaitFor("MBAPI_x86 SMBusControl(78,");
                all.Close_AllDevice();
            }
        }
    }
}
