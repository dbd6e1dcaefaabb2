using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using MLModule;
using NORMEDEX;
using Xunit;
using UiWeb = UC_Mystic_Light.WebClient;

namespace AmbientLink.Tests
{
    /// <summary>The SDK service stand-in, answering while the tests of one class run.</summary>
    public sealed class Service : IDisposable
    {
        public const string Url = "http://localhost:1462/sdk/";
        readonly HttpListener listener = SdkService.Program.Start();

        public Service()
        {
            // The back end's requests and the test's share this process's connections to the service
            // (two by default), which as separate programs they would not.
            ServicePointManager.DefaultConnectionLimit = 16;
            ServicePointManager.FindServicePoint(new Uri(Url)).ConnectionLimit = 16;
            // The first request under Mono takes longer than the clients' 200 ms: one GET with a
            // long timeout first, as the UI's start does.
            Assert.NotEqual("", UiWeb.WebRequestGet(Url + "command", 10000));
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// The back end's jobs that go through the SDK service: the test posts to the service as the UI
    /// does, and reads the hardware log, the registry or the service's command state.
    /// </summary>
    [Collection("BackEnd")]
    public class ServiceTests : IClassFixture<Service>
    {
        static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();
        readonly BackEnd backEnd;
        readonly StandInWorld world;

        public ServiceTests(BackEnd backEnd, Service service)
        {
            this.backEnd = backEnd;
            world = backEnd.Settled();
        }

        [Fact]
        public void BrightnessReachesTheLamps()
        {
            try
            {
                Post("command", "{\"ibrightness\":40}");
                world.WaitFor("Hue h1 SetBrightness([1 2],40,)");
                world.WaitFor("Nanoleaf n1 SetBrightness([1 2 3 4],40,)");
            }
            finally
            {
                Post("command", "{\"ibrightness\":100}");
            }
        }

        [Fact]
        public void HuePairedWithTheButtonPressedThenEachLightWalkedLeftOrRight()
        {
            try
            {
                Describe("h2", "hue h2 127.0.0.4 pressed 3");
                Connect(1, "h2");
                Message(c => c.iphilips_connect_message, 0, 10000);
            }
            finally
            {
                Describe(null, null);
            }
            // The walk: one light at a time flashes orange, and the UI posts its side.
            Walked(1);
            Post("command", "{\"dicphilips_select_side\":{\"0\":0}}");
            Walked(2);
            Post("command", "{\"dicphilips_select_side\":{\"1\":1}}");
            Walked(3);
            Post("command", "{\"dicphilips_select_side\":{\"2\":0}}");
            Message(c => c.iphilips_select_index, 0, StandInWorld.RegistryRoundTripMs);
            Saved("Ambi_HueInfos", "\"h2\":{[^}]*\"lights_side\":\\[0,1,0\\]");
        }

        [Fact]
        public void HuePairingWithoutTheButtonWaitsAndEndsWhenTheBridgeLeaves()
        {
            try
            {
                Connect(1, "h2");
                // "Please press the physical button", then the back end retries once a second.
                Message(c => c.iphilips_connect_message, 3, StandInWorld.RegistryRoundTripMs);
                Describe("h2", null);
                Message(c => c.iphilips_connect_message, 5, 5000);
            }
            finally
            {
                Describe(null, null);
            }
        }

        [Fact]
        public void NanoleafPairedWithTheButtonPressed()
        {
            try
            {
                Describe("n2", "nanoleaf n2 127.0.0.5 pressed 9");
                Connect(2, "n2");
                Message(c => c.inanoleaf_connect_message, 0, 10000);
            }
            finally
            {
                Describe(null, null);
            }
            Saved("Ambi_NanoleafInfos", "\"n2\":{\"id\":\"n2\",\"instance\":\"127.0.0.5\",\"save\":true,\"connection\":true");
        }

        [Fact]
        public void NanoleafRotationReachesTheSelectedControllerAndIsSaved()
        {
            Post("command", "{\"inanoleaf_select\":" + Index("nanoleafinfos", "n1") + "}");
            Post("command", "{\"inanoleaf_rotation\":330}");
            world.WaitFor("Nanoleaf n1 SetDegrees(330)");
            Saved("Ambi_NanoleafInfos", "\"n1\":{[^}]*\"degrees\":330");
        }

        [Fact]
        public void ReConnectHueReadsTheBridgesAgainAndReplaysTheScene()
        {
            Post("command", "{\"imode_select\":6}");
            world.WaitFor("Hue h1 SetRainbow([1 2],1,5,1,1)");
            try
            {
                // A light added to h1 while the program was away.
                Describe("h1", "hue h1 127.0.0.2 released 3");
                backEnd.Handle.ReConnectHue();
                world.WaitFor("Hue h1 SetRainbow([1 2 3],1,5,1,1)");
                world.WaitFor("Nanoleaf n1 SetRainbow([1 2 3 4],1,5,1,1)");
            }
            finally
            {
                Describe(null, null);
                backEnd.Handle.ReConnectHue();
            }
        }

        [Fact]
        public void SdkSwitchOffStopsGameEventsAndOnLetsThemThrough()
        {
            try
            {
                Sdk("false");
                GameEvent(0x0A0B0C);
                // Taken is not yet done: give the back end time to (not) act on it.
                Assert.False(StandInWorld.Eventually(() => world.Log.Any(l => l.Contains("#0A0B0C")), 1000), "a game event passed the switch");
            }
            finally
            {
                Sdk("true");
            }
            GameEvent(0x500000);
            world.WaitFor("Hue h1 SetBreath([1 2],#500000,#500000,#500000,2,15,1,1)");
        }

        [Fact]
        public void PartialCommandPostKeepsTheOtherFields()
        {
            Post("command", "{\"ihue_select\":1,\"inanoleaf_select\":1}");
            Dictionary<string, object> expected = Serializer.Deserialize<Dictionary<string, object>>(Get("command"));
            expected["imode_music"] = 1;
            Post("command", "{\"imode_music\":1}");
            Assert.Equal(Serializer.Serialize(expected), Get("command"));
        }

        /// <summary>Posts as the UI does, then waits for the service to have handled it (it answers in order).</summary>
        internal static void Post(string route, string json)
        {
            UiWeb.WebRequestPost(Service.Url + route, json);
            Get(route);
        }

        internal static string Get(string route)
        {
            return UiWeb.WebRequestGet(Service.Url + route, 5000);
        }

        /// <summary>Position of the bridge or controller in the list the back end saved, as the UI's device list shows it.</summary>
        internal static int Index(string infos, string id)
        {
            return Serializer.Deserialize<Dictionary<string, object>>(Get("command/" + infos)).Keys.ToList().IndexOf(id);
        }

        /// <summary>The UI's connect: discovery, the device picked from the list, then the pairing started.</summary>
        static void Connect(int kind, string id)
        {
            string[] names = kind == 1 ? new[] { "hueinfos", "ihue_select", "isstart_philips_connect" } : new[] { "nanoleafinfos", "inanoleaf_select", "isstart_nanoleaf_connect" };
            Post("command", "{\"isstart_discover\":" + kind + "}");
            int index = -1;
            Assert.True(StandInWorld.Eventually(() => (index = Index(names[0], id)) >= 0), id + " not listed: " + Get("command/" + names[0]));
            Post("command", "{\"" + names[1] + "\":" + index + "}");
            Post("command", "{\"" + names[2] + "\":true}");
        }

        /// <summary>Waits for a field of the service's command state (what the UI polls) to take the value.</summary>
        void Message(Func<CommandSDK, int> field, int value, int timeoutMs)
        {
            Assert.True(StandInWorld.Eventually(() => field(Serializer.Deserialize<CommandSDK>(Get("command"))) == value, timeoutMs), "not " + value + ": " + Get("command") + "\n" + string.Join("\n", world.Log));
        }

        /// <summary>Step n of the walk: the service shows light n, and h2's light n flashes.</summary>
        void Walked(int n)
        {
            Message(c => c.iphilips_select_index, n, StandInWorld.RegistryRoundTripMs);
            world.WaitFor("Hue h2 SetFlash([" + n + "],#FF8000,10,0,1,5)");
        }

        /// <summary>The fixture's hardware description with the line of id replaced (null: removed); no id: as it was.</summary>
        void Describe(string id, string line)
        {
            world.Rewrite(BackEnd.Description.Select(l => l.Split(' ')[1] == id ? line : l).Where(l => l != null));
        }

        void Sdk(string enable)
        {
            Post("setting", "{\"isenablesdk\":" + enable + "}");
            Assert.Contains("\"isenablesdk\":\"" + enable + "\"", Get("setting"));
            Taken("SDKv2", "GameSync");
        }

        /// <summary>A game's event (type 2, id 2: a breath) in three lamp colours the same.</summary>
        static void GameEvent(int c)
        {
            string rgb = "{\"r\":" + (c >> 16) + ",\"g\":" + (c >> 8 & 0xFF) + ",\"b\":" + (c & 0xFF) + "}";
            BackEnd.Set(BackEnd.Data, "EventEffectData", "{\"type\":2,\"vfx_id\":2,\"current_profile\":0,\"colors\":[[" + rgb +
                "]],\"colors_ambilight\":[[" + rgb + "," + rgb + "," + rgb + "]],\"profiles\":[1]}");
            Taken(BackEnd.Data, "EventEffectData");
        }

        static void Taken(string subKey, string name)
        {
            Assert.True(StandInWorld.Eventually(() => CRegistry.GetKeyValue(subKey, name) == ""), name + " not taken: " + CRegistry.GetKeyValue(subKey, name));
        }

        static void Saved(string name, string pattern)
        {
            Assert.True(StandInWorld.Eventually(() => Regex.IsMatch(CRegistry.GetKeyValue("LED", name), pattern)), name + ": " + CRegistry.GetKeyValue("LED", name));
        }
    }

    /// <summary>
    /// The SDK service stand-in and the back end as two programs, started as the README starts them
    /// (with a Mono registry of their own), and driven as the UI drives the service.
    /// </summary>
    public class TwoProgramTests
    {
        [Fact]
        public void BridgeDiscoveredPairedThenASceneChosenReachesItsLights()
        {
            using (var world = new StandInWorld("board MS-7B17", "hid 1462 7B17", "hue br-A 127.0.0.7 released 3"))
            {
                Process service = Start("SdkService.exe", world), backEnd = null;
                try
                {
                    Assert.True(StandInWorld.Eventually(() => UiWeb.WebRequestGet(Service.Url + "command", 10000) != "", 30000), "the service does not answer");
                    backEnd = Start("NORMEDEX.exe", world);
                    // The UI's discovery, pressed again until the starting back end takes it.
                    int index = -1;
                    Assert.True(StandInWorld.Eventually(() =>
                    {
                        ServiceTests.Post("command", "{\"isstart_discover\":1}");
                        return StandInWorld.Eventually(() => (index = ServiceTests.Index("hueinfos", "br-A")) >= 0, 3000);
                    }, 30000), "br-A not listed: " + ServiceTests.Get("command/hueinfos"));
                    world.Rewrite(new[] { "board MS-7B17", "hid 1462 7B17", "hue br-A 127.0.0.7 pressed 3" });
                    ServiceTests.Post("command", "{\"ihue_select\":" + index + ",\"isstart_philips_connect\":true}");
                    Assert.True(StandInWorld.Eventually(() => ServiceTests.Get("command").Contains("\"iphilips_connect_message\":0"), 10000), ServiceTests.Get("command"));
                    // 2: the sky scene.
                    ServiceTests.Post("command", "{\"imode_select\":2}");
                    world.WaitFor("Hue br-A SetBreath([1 2 3],#E19600,#FFC000,#FFFFFF,4,7,1,1)");
                }
                finally
                {
                    if (backEnd != null)
                        Stop(backEnd);
                    Stop(service);
                }
            }
        }

        /// <summary>mono &lt;program&gt; beside the tests, in the world's hardware and a registry of the world's own.</summary>
        static Process Start(string program, StandInWorld world)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(world.Dir, "registry");
            Process process = Process.Start(start);
            process.OutputDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            return process;
        }

        /// <summary>Enter ends the program; one that does not end is killed.</summary>
        static void Stop(Process process)
        {
            if (!process.HasExited)
                process.StandardInput.WriteLine();
            if (!process.WaitForExit(10000))
                process.Kill();
        }
    }
}
