/*
 * Checks the pieces the UI relies on without running its screens: INI profile storage through
 * Class_INI, a game profile's round trip through the SDK service over HTTP on port 1462, and the
 * UI's web client when nothing listens there. The service test stops the service in a finally
 * block, so the test expecting it down is not answered by it.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using MLModule;
using UC_Mystic_Light;
using Xunit;

namespace AmbientLink.Tests
{
    /// <summary>The logic the UI's jobs rest on (Mono loads no WPF type, so the screens are not run).</summary>
    public class UiLogicTests
    {
        [Fact]
        public void IniValuesAreWrittenAndReadBackAndAMissingKeyGivesTheDefault()
        {
            using (var world = new StandInWorld())
            {
                var ini = new Class_INI(Path.Combine(world.Dir, "profile.ini"));
                ini.IniWriteValue("Ambient", "Brightness", "80");
                // Writing the same key again replaces 80, so exactly 60 must come back.
                ini.IniWriteValue("Ambient", "Brightness", "60");
                ini.IniWriteValue("Game", "Brightness", "10");
                // A fresh instance proves the value reached the file, and the Game section's 10
                // must not leak into Ambient.
                Assert.Equal("60", new Class_INI(Path.Combine(world.Dir, "profile.ini")).IniReadValue("Ambient", "Brightness", "0"));
                // A missing key in an existing section and, below, a missing section both give the
                // caller's default.
                Assert.Equal("none", ini.IniReadValue("Ambient", "Speed", "none"));
                Assert.Equal("none", ini.IniReadValue("Other", "Brightness", "none"));
            }
        }

        [Fact]
        public void AGameProfileGoesToTheServiceAndComesBackAsTheUiReadsIt()
        {
            var json = new JavaScriptSerializer();
            var profile = new LightObjEx
            {
                application_token = "GAME7",
                event_count = 1,
                option = new LightOptionInfo { vfx_on = true },
                events = new Dictionary<string, LightEventEx>
                {
                    ["Level up"] = new LightEventEx
                    {
                        eventname = "Level up",
                        eventtype = new LightEventTypeInfo { device = true },
                        vfx_infos = new LightVfxInfo
                        {
                            current_profile = 1,
                            colors_display = new List<List<LightRGBInfo>> { new List<LightRGBInfo> { new LightRGBInfo { r = 1 } }, new List<LightRGBInfo> { new LightRGBInfo { r = 2, g = 3, b = 4 } } },
                        },
                    },
                },
            };
            var service = SdkService.Program.Start();
            try
            {
                // As the UI starts: the loader first (the first request under Mono outlasts the 200 ms POST timeout).
                WebClient.WebRequestGet("http://localhost:1462/sdk/loader", 2000);
                // The GAME7 token in the path must match application_token for the loader check to
                // find it.
                WebClient.WebRequestPost("http://localhost:1462/sdk/GAME7/profile", json.Serialize(profile));
                var loader = json.Deserialize<Dictionary<string, string>>(WebClient.WebRequestGet("http://localhost:1462/sdk/loader", 1000));
                Assert.Contains("GAME7", loader.Keys);
                var back = json.Deserialize<LightObjEx>(WebClient.WebRequestGet("http://localhost:1462/sdk/GAME7/profile", 1000));
                LightVfxInfo vfx = back.events["Level up"].vfx_infos;
                Assert.True(back.option.vfx_on && back.events["Level up"].eventtype.device);
                // current_profile is 1, so it picks the second colour list and must give 2, 3, 4;
                // a wrong index would give the first list's r of 1.
                Assert.Equal(new byte[] { 2, 3, 4 }, new[] { vfx.colors_display[vfx.current_profile][0].r, vfx.colors_display[1][0].g, vfx.colors_display[1][0].b });
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void TheUisWebClientAnswersEmptyWhenTheServiceIsDown()
        {
            // No service runs, and both calls must return an empty string rather than throw.
            Assert.Equal("", WebClient.WebRequestGet("http://localhost:1462/sdk/command"));
            Assert.Equal("", WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{}"));
        }
    }
}
