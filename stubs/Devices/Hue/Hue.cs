// Stand-in for API_PhilipsHue.Hue, the Philips Hue wrapper library: the bridges on the network and
// the effect engine that drives their lights. Bridges are the hardware description's
// "hue <id> <ip> pressed|released [lights]" lines, read afresh by Discover, Register and
// UpdateAllLights; a bridge has 3 lights unless the line gives the count. What would reach the
// lights goes to the hardware log, one line per connected bridge:
// "Hue <id> <call>([<its lights hit, numbered from 1>],<the other arguments as given>)".
// Effects the library animates over time (breath, flash, double flash, rainbow) are logged once
// with their parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;

namespace API_PhilipsHue
{
    public class Hue
    {
        /// <summary>The bridges found or saved, keyed by id. The caller saves and reloads it.</summary>
        public Dictionary<string, HueInfo> dicHueInfos;

        /// <summary>Set by Release, so a caller still saving a discovery stops.</summary>
        public bool bCancelDiscover = false;

        private int brightness;
        private readonly object locker = new object();

        /// <summary>
        /// Takes over the saved bridges and connects afresh to those that are paired and on the
        /// network; they get the given brightness (0-100).
        /// </summary>
        public Hue(int brightness, Dictionary<string, HueInfo> infos)
        {
            this.brightness = brightness;
            dicHueInfos = infos;
            lock (locker)
            {
                // A saved connection is from an earlier run.
                foreach (HueInfo info in dicHueInfos.Values)
                    info.connection = false;
                Connect(dicHueInfos.Values.ToList());
            }
        }

        public void Release()
        {
            lock (locker)
            {
                bCancelDiscover = true;
                foreach (HueInfo info in dicHueInfos.Values)
                    info.connection = false;
                Reindex();
            }
        }

        /// <summary>Adds every listed bridge not known yet and refreshes every known one.</summary>
        public void Discover()
        {
            lock (locker)
            {
                bCancelDiscover = false;
                foreach (string[] bridge in Bridges())
                    if (!dicHueInfos.ContainsKey(bridge[0]))
                        dicHueInfos.Add(bridge[0], new HueInfo { id = bridge[0] });
                Connect(dicHueInfos.Values.ToList());
            }
        }

        /// <summary>Pairs with the bridge: true only while its link button is pressed.</summary>
        public bool Register(string id)
        {
            lock (locker)
            {
                HueInfo info;
                if (!dicHueInfos.TryGetValue(id, out info))
                    return false;
                string[] bridge = Bridges().FirstOrDefault(w => w[0] == id);
                bool pressed = bridge != null && string.Equals(bridge[2], "pressed", StringComparison.OrdinalIgnoreCase);
                if (pressed)
                    info.save = true;
                Connect(new List<HueInfo> { info });
                return pressed;
            }
        }

        /// <summary>Reads the bridge and its lights again (after a restart or resume).</summary>
        public void UpdateAllLights(string id)
        {
            lock (locker)
            {
                HueInfo info;
                if (dicHueInfos.TryGetValue(id, out info))
                    Connect(new List<HueInfo> { info });
            }
        }

        /// <summary>Forgets the bridge.</summary>
        public void RemoveInfos(string id)
        {
            lock (locker)
            {
                dicHueInfos.Remove(id);
                Reindex();
            }
        }

        /// <summary>Puts light number lightIndex (from 0) of the bridge on the left (0) or right (1).</summary>
        public void setLeftRightSide(string id, int lightIndex, int side)
        {
            lock (locker)
            {
                Hardware.Log("Hue " + id, "setLeftRightSide", lightIndex, side);
                HueInfo info;
                if (dicHueInfos.TryGetValue(id, out info) && lightIndex >= 0 && lightIndex < info.lights_side.Count)
                    info.lights_side[lightIndex] = side;
            }
        }

        public void SetClear()
        {
            WriteAll("SetClear", 0);
        }

        public void SetColor(RGBColor color, int light, int p1, int p2, int p3, int p4)
        {
            WriteAll("SetColor", light, color, p1, p2, p3, p4);
        }

        public void SetBreath(RGBColor color1, RGBColor color2, RGBColor color3, int light, int p1, int p2, int p3, int p4)
        {
            WriteAll("SetBreath", light, color1, color2, color3, p1, p2, p3, p4);
        }

        public void SetDoubleFlash(RGBColor color1, RGBColor color2, int light, int p1, int p2, int p3, int p4, int p5)
        {
            WriteAll("SetDoubleFlash", light, color1, color2, p1, p2, p3, p4, p5);
        }

        public void SetFlash(RGBColor color, int light, int p1, int p2, int p3, int p4)
        {
            WriteAll("SetFlash", light, color, p1, p2, p3, p4);
        }

        public void SetRainbow(int p1, int p2, int p3, int p4)
        {
            WriteAll("SetRainbow", 0, p1, p2, p3, p4);
        }

        /// <summary>value is 0-100; text is logged as given.</summary>
        public void SetBrightness(int value, string text)
        {
            lock (locker)
                brightness = value;
            WriteAll("SetBrightness", 0, value, text);
        }

        /// <summary>
        /// frame: bytes 5-7 the base colour, byte 8 the number N of colours from byte 9. A light on
        /// the left takes the first of the N colours, one on the right the last, an unassigned one
        /// (or every light when N is 0) the base colour. Logged as the lights' colours and mode.
        /// </summary>
        public void setDynamicLight(byte[] frame, int mode)
        {
            int count = frame[8];
            RGBColor baseColor = new RGBColor(frame[5], frame[6], frame[7]);
            RGBColor left = count > 0 ? new RGBColor(frame[9], frame[10], frame[11]) : baseColor;
            RGBColor right = count > 0 ? new RGBColor(frame[6 + 3 * count], frame[7 + 3 * count], frame[8 + 3 * count]) : baseColor;
            lock (locker)
            {
                foreach (HueInfo info in dicHueInfos.Values)
                {
                    if (!info.connection)
                        continue;
                    RGBColor[] colors = new RGBColor[info.lights_index.Count];
                    for (int n = 0; n < colors.Length; n++)
                        colors[n] = info.lights_side[n] == 0 ? left : info.lights_side[n] == 1 ? right : baseColor;
                    Write(info, "setDynamicLight", 0, colors, mode);
                }
            }
        }

        /// <summary>The description's bridges: id, ip, link button, optional light count.</summary>
        private static List<string[]> Bridges()
        {
            return Hardware.Items("hue").Where(w => w.Length >= 3).ToList();
        }

        /// <summary>
        /// Brings each bridge in line with its description line: available when listed, connected
        /// when also paired, with the line's number of lights. Bridges that become connected get
        /// the current brightness.
        /// </summary>
        private void Connect(List<HueInfo> infos)
        {
            List<string[]> bridges = Bridges();
            List<HueInfo> connected = new List<HueInfo>();
            foreach (HueInfo info in infos)
            {
                string[] bridge = bridges.FirstOrDefault(w => w[0] == info.id);
                bool was = info.connection;
                info.available = bridge != null;
                info.connection = info.save && bridge != null;
                if (bridge == null)
                    continue;
                info.instance = bridge[1];
                if (!info.connection)
                    continue;
                info.num_lights = bridge.Length > 3 ? int.Parse(bridge[3], CultureInfo.InvariantCulture) : 3;
                while (info.lights_side.Count < info.num_lights)
                    info.lights_side.Add(-1);
                if (info.lights_side.Count > info.num_lights)
                    info.lights_side.RemoveRange(info.num_lights, info.lights_side.Count - info.num_lights);
                if (!was)
                    connected.Add(info);
            }
            Reindex();
            foreach (HueInfo info in connected)
                Write(info, "SetBrightness", 0, brightness, "");
        }

        /// <summary>Numbers the lights of the connected bridges in dictionary order.</summary>
        private void Reindex()
        {
            int next = 0;
            foreach (HueInfo info in dicHueInfos.Values)
            {
                info.lights_index = new List<int>();
                if (info.connection)
                    for (int n = 0; n < info.num_lights; n++)
                        info.lights_index.Add(next++);
            }
        }

        private void WriteAll(string call, int light, params object[] args)
        {
            lock (locker)
                foreach (HueInfo info in dicHueInfos.Values)
                    if (info.connection)
                        Write(info, call, light, args);
        }

        /// <summary>Logs the call for the bridge's lights that light names: 0 all, else lights_index + 1.</summary>
        private void Write(HueInfo info, string call, int light, params object[] args)
        {
            List<int> lights = new List<int>();
            for (int n = 0; n < info.lights_index.Count; n++)
                if (light == 0 || info.lights_index[n] == light - 1)
                    lights.Add(n + 1);
            if (lights.Count > 0)
                Hardware.Log("Hue " + info.id, call, new object[] { lights.ToArray() }.Concat(args).ToArray());
        }
    }
}
