using System.IO;
using MLModule;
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
                ini.IniWriteValue("Ambient", "Brightness", "60");
                ini.IniWriteValue("Game", "Brightness", "10");
                Assert.Equal("60", new Class_INI(Path.Combine(world.Dir, "profile.ini")).IniReadValue("Ambient", "Brightness", "0"));
                Assert.Equal("none", ini.IniReadValue("Ambient", "Speed", "none"));
                Assert.Equal("none", ini.IniReadValue("Other", "Brightness", "none"));
            }
        }

        [Fact]
        public void TheUisWebClientAnswersEmptyWhenTheServiceIsDown()
        {
            Assert.Equal("", UC_Mystic_Light.WebClient.WebRequestGet("http://localhost:1462/sdk/command"));
            Assert.Equal("", UC_Mystic_Light.WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{}"));
        }
    }
}
