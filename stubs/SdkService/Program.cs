// Stand-in for the local SDK service on http://localhost:1462/sdk/ (not in the sources), of which the
// AmbientLink UI (004) and the back end (001, NORMEDEX) are both clients. It keeps the command state
// (NORMEDEX.CommandSDK), the settings and the games' profiles in memory and answers them as
// JavaScriptSerializer JSON; every posted command the back end acts on is handed on, through
// MLModule.CRegistry, as the registry value under the AmbientLink root that the back end's watchers read.
//   GET  /sdk/command                the command state, every CommandSDK field
//   POST /sdk/command                a partial CommandSDK object, merged into the state
//   GET  /sdk/command/hueinfos       the bridges the back end saved (LED\Ambi_HueInfos), {} when none
//   GET  /sdk/command/nanoleafinfos  the controllers the back end saved (LED\Ambi_NanoleafInfos), {} when none
//   GET  /sdk/setting                string dictionary {"isenablesdk":"true"|"false"}
//   POST /sdk/setting                a partial object, merged into the settings
//   GET  /sdk/loader                 token -> game name, for every game whose profile was posted
//   GET  /sdk/<token>/profile        that game's profile JSON as last posted
//   POST /sdk/<token>/profile        stores it
// It runs until Enter is pressed or its standard input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using MLModule;
using NORMEDEX;

namespace SdkService
{
    public static class Program
    {
        /// <summary>LED\Ambi_Mode for imode_select 0..10: 0 off, 1 on, 2..10 the scenes of the back end's start-up replay.</summary>
        private static readonly string[] Modes = { "ModeOff", "ModeOn", "rdbSky", "rdbForest", "rdbMeteorShower", "rdbCampfire", "rdbClub", "rdbAudio", "rdbMovie", "rdbSea", "rdbRainbow" };

        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();

        /// <summary>
        /// Brightness starts at 100 like the back end's lamps; the side list starts empty, not null, because
        /// the back end's start-up replay of SDKv2\CommandSDK counts it.
        /// </summary>
        private static CommandSDK Command = new CommandSDK { ibrightness = 100, dicphilips_select_side = new Dictionary<string, int>() };
        private static readonly Dictionary<string, string> Setting = new Dictionary<string, string> { { "isenablesdk", "true" } };
        private static readonly Dictionary<string, string> Loader = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> Profiles = new Dictionary<string, string>();

        public static void Main()
        {
            HttpListener listener = Start();
            Console.WriteLine("SDK service on http://localhost:1462/sdk/ (Enter stops it)");
            Console.ReadLine();
            listener.Stop();
        }

        /// <summary>Starts answering on a background thread; Stop() on the listener ends it.</summary>
        public static HttpListener Start()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:1462/sdk/");
            listener.Prefixes.Add("http://127.0.0.1:1462/sdk/");
            listener.Start();
            Thread serve = new Thread(() => Serve(listener)) { IsBackground = true };
            serve.Start();
            return listener;
        }

        /// <summary>One request at a time, so posted commands reach the registry in the order they came.</summary>
        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            string reply;
            try
            {
                string body = "";
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                reply = Route(request.HttpMethod, request.Url.AbsolutePath, body, ref status);
            }
            catch (Exception e)
            {
                status = 400;
                reply = e.Message;
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + status);
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client gave up waiting (its timeouts are 200 ms); the state is already changed.
            }
        }

        private static string Route(string method, string path, string body, ref int status)
        {
            string[] parts = path.Trim('/').Split('/');
            string route = string.Join("/", parts, 1, parts.Length - 1);
            if (method == "GET" && route == "command")
                return Serializer.Serialize(Command);
            if (method == "POST" && route == "command")
            {
                PostCommand(body);
                return Serializer.Serialize(Command);
            }
            if (method == "GET" && route == "command/hueinfos")
                return Infos("Ambi_HueInfos");
            if (method == "GET" && route == "command/nanoleafinfos")
                return Infos("Ambi_NanoleafInfos");
            if (method == "GET" && route == "setting")
                return Serializer.Serialize(Setting);
            if (method == "POST" && route == "setting")
            {
                PostSetting(body);
                return Serializer.Serialize(Setting);
            }
            if (method == "GET" && route == "loader")
                return Serializer.Serialize(Loader);
            if (parts.Length == 3 && parts[2] == "profile")
            {
                // The profile (MLModule.LightObjEx) carries no game name, so a game is named by its token.
                string token = Uri.UnescapeDataString(parts[1]);
                if (method == "POST")
                {
                    Profiles[token] = body;
                    Loader[token] = token;
                    return body;
                }
                if (method == "GET" && Profiles.ContainsKey(token))
                    return Profiles[token];
            }
            status = 404;
            return "";
        }

        /// <summary>The dictionary the back end saved as JavaScriptSerializer JSON; it saves an empty one as "".</summary>
        private static string Infos(string name)
        {
            string infos = CRegistry.GetKeyValue("LED", name);
            return infos == "" ? "{}" : infos;
        }

        private static void PostCommand(string body)
        {
            Dictionary<string, object> posted = Serializer.Deserialize<Dictionary<string, object>>(body);
            Dictionary<string, object> state = Serializer.Deserialize<Dictionary<string, object>>(Serializer.Serialize(Command));
            foreach (KeyValuePair<string, object> field in posted)
            {
                // A posted object (dicphilips_select_side) adds its entries to the one kept.
                Dictionary<string, object> entries = field.Value as Dictionary<string, object>;
                object kept;
                if (entries != null && state.TryGetValue(field.Key, out kept) && kept is Dictionary<string, object>)
                    foreach (KeyValuePair<string, object> entry in entries)
                        ((Dictionary<string, object>)kept)[entry.Key] = entry.Value;
                else
                    state[field.Key] = field.Value;
            }
            Command = Serializer.ConvertToType<CommandSDK>(state);
            // A new pairing starts at message 2 ("... start to connect"), not at the last one the UI polls
            // for; the back end then posts 0, 3, 4 or 5.
            if (posted.ContainsKey("isstart_philips_connect") && Command.isstart_philips_connect && !posted.ContainsKey("iphilips_connect_message"))
                Command.iphilips_connect_message = 2;
            if (posted.ContainsKey("isstart_nanoleaf_connect") && Command.isstart_nanoleaf_connect && !posted.ContainsKey("inanoleaf_connect_message"))
                Command.inanoleaf_connect_message = 2;
            CRegistry.SetKeyValue("SDKv2", "CommandSDK", Serializer.Serialize(Command), RegistryValueKind.String);

            // The selects are read (not watched) by the pairing that a connect below starts, so they go first.
            if (posted.ContainsKey("ihue_select"))
                Write("LED", "Ambi_HueSelect", Text(Command.ihue_select));
            if (posted.ContainsKey("inanoleaf_select"))
                Write("LED", "Ambi_NanoleafSelect", Text(Command.inanoleaf_select));
            if (posted.ContainsKey("imode_select") && Command.imode_select >= 0 && Command.imode_select < Modes.Length)
                Hand("LED", "Ambi_Mode", Modes[Command.imode_select]);
            if (posted.ContainsKey("ibrightness"))
                Hand("LED", "Ambi_Brightness", Text(Command.ibrightness));
            if (posted.ContainsKey("imode_music"))
                Hand("LED", "Ambi_Mode_Music", Text(Command.imode_music));
            if (posted.ContainsKey("isstart_discover") && Command.isstart_discover == 1)
                Hand("LED", "Ambi_DiscoverSet", "SetHueDiscover");
            if (posted.ContainsKey("isstart_discover") && Command.isstart_discover == 2)
                Hand("LED", "Ambi_DiscoverSet", "SetNanoleafDiscover");
            if (posted.ContainsKey("isstart_philips_connect") && Command.isstart_philips_connect)
                Hand("LED", "Ambi_ConnectHueSet", "SetHueConnect");
            if (posted.ContainsKey("isstart_nanoleaf_connect") && Command.isstart_nanoleaf_connect)
                Hand("LED", "Ambi_ConnectNanoSet", "SetNanoConnect");
            if (posted.ContainsKey("ihue_remove"))
                Hand("LED", "Ambi_HueRemove", Text(Command.ihue_remove));
            if (posted.ContainsKey("inanoleaf_remove"))
                Hand("LED", "Ambi_NanoleafRemove", Text(Command.inanoleaf_remove));
            if (posted.ContainsKey("inanoleaf_rotation"))
                Hand("LED", "Ambi_request", "SetNanoDegree," + Text(Command.inanoleaf_rotation));
            if (posted.ContainsKey("dicphilips_select_side") && posted["dicphilips_select_side"] is Dictionary<string, object>)
                foreach (KeyValuePair<string, object> side in (Dictionary<string, object>)posted["dicphilips_select_side"])
                    Hand("LED", "Ambi_request", "SetHueLightLR," + side.Key + "," + (Convert.ToInt32(side.Value, CultureInfo.InvariantCulture) == 0 ? "Left" : "Right"));
        }

        private static void PostSetting(string body)
        {
            Dictionary<string, object> posted = Serializer.Deserialize<Dictionary<string, object>>(body);
            foreach (KeyValuePair<string, object> field in posted)
                Setting[field.Key] = field.Value is bool ? ((bool)field.Value ? "true" : "false") : Convert.ToString(field.Value, CultureInfo.InvariantCulture);
            if (posted.ContainsKey("isenablesdk") && Setting["isenablesdk"].ToLowerInvariant() == "true")
                Hand("SDKv2", "GameSync", "ON");
            if (posted.ContainsKey("isenablesdk") && Setting["isenablesdk"].ToLowerInvariant() == "false")
                Hand("SDKv2", "GameSync", "OFF");
        }

        private static string Text(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>A value the back end reads when it needs it (not watched).</summary>
        private static void Write(string subKey, string name, string value)
        {
            CRegistry.SetKeyValue(subKey, name, value, RegistryValueKind.String);
            Console.WriteLine("  " + subKey + "\\" + name + " = " + value);
        }

        /// <summary>
        /// A value a back-end watcher reads and then clears to "". The watchers fire on a change, so a
        /// value still there unread is first cleared (the handlers skip "") and written again once the
        /// watchers, which look every 100 ms, have seen the clearing.
        /// </summary>
        private static void Hand(string subKey, string name, string value)
        {
            if (CRegistry.GetKeyValue(subKey, name) == value)
            {
                CRegistry.SetKeyValue(subKey, name, "", RegistryValueKind.String);
                Thread.Sleep(300);
            }
            Write(subKey, name, value);
        }
    }
}
