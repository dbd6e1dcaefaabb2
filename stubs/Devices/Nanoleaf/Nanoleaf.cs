// Stand-in for API_Nanoleaf.Nanoleaf, the Nanoleaf wrapper library: the controllers on the network
// and the effect engine that drives their panels. Controllers are the hardware description's
// "nanoleaf <id> <ip> pressed|released [panels]" lines, read afresh by Discover and Register; a
// controller has 9 panels unless the line gives the count. What would reach the panels goes to
// the hardware log, one line per connected controller:
// "Nanoleaf <id> <call>([<its panels hit, numbered from 1>],<the other arguments as given>)".
// Effects the library animates over time (breath, double flash, wave, rainbow) are logged once
// with their parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;

namespace API_Nanoleaf
{
    public class Nanoleaf
    {
        /// <summary>The controllers found or saved, keyed by id. The caller saves and reloads it.</summary>
        public Dictionary<string, NanoleafInfo> dicNanoleafInfos;

        /// <summary>Set by Release, so a caller still saving a discovery stops.</summary>
        public bool bCancelDiscover = false;

        private int brightness;
        /// <summary>Number of panels of each connected controller, by id.</summary>
        private readonly Dictionary<string, int> panels = new Dictionary<string, int>();
        private readonly object locker = new object();

        /// <summary>
        /// Takes over the saved controllers and connects afresh to those that are paired and on
        /// the network; they get the given brightness (0-100).
        /// </summary>
        public Nanoleaf(int brightness, Dictionary<string, NanoleafInfo> infos)
        {
            this.brightness = brightness;
            dicNanoleafInfos = infos;
            lock (locker)
            {
                // A saved connection is from an earlier run.
                foreach (NanoleafInfo info in dicNanoleafInfos.Values)
                    info.connection = false;
                Connect(dicNanoleafInfos.Values.ToList());
            }
        }

        public void Release()
        {
            lock (locker)
            {
                bCancelDiscover = true;
                foreach (NanoleafInfo info in dicNanoleafInfos.Values)
                    info.connection = false;
                panels.Clear();
            }
        }

        /// <summary>Adds every listed controller not known yet and refreshes every known one.</summary>
        public void Discover()
        {
            lock (locker)
            {
                bCancelDiscover = false;
                foreach (string[] controller in Controllers())
                    if (!dicNanoleafInfos.ContainsKey(controller[0]))
                        dicNanoleafInfos.Add(controller[0], new NanoleafInfo { id = controller[0] });
                Connect(dicNanoleafInfos.Values.ToList());
            }
        }

        /// <summary>Pairs with the controller: true only while its pairing button is pressed.</summary>
        public bool Register(string id)
        {
            lock (locker)
            {
                NanoleafInfo info;
                if (!dicNanoleafInfos.TryGetValue(id, out info))
                    return false;
                string[] controller = Controllers().FirstOrDefault(w => w[0] == id);
                bool pressed = controller != null && string.Equals(controller[2], "pressed", StringComparison.OrdinalIgnoreCase);
                if (pressed)
                    info.save = true;
                Connect(new List<NanoleafInfo> { info });
                return pressed;
            }
        }

        /// <summary>Forgets the controller.</summary>
        public void RemoveInfos(string id)
        {
            lock (locker)
            {
                dicNanoleafInfos.Remove(id);
                panels.Remove(id);
            }
        }

        /// <summary>Rotates the controller's layout by degree.</summary>
        public void SetDegrees(string id, int degree)
        {
            lock (locker)
            {
                Hardware.Log("Nanoleaf " + id, "SetDegrees", degree);
                NanoleafInfo info;
                if (dicNanoleafInfos.TryGetValue(id, out info))
                    info.degrees = degree;
            }
        }

        /// <summary>Moves the controller's layout to x, y.</summary>
        public void setControllerOffset(string id, int x, int y)
        {
            lock (locker)
            {
                Hardware.Log("Nanoleaf " + id, "setControllerOffset", x, y);
                NanoleafInfo info;
                if (dicNanoleafInfos.TryGetValue(id, out info))
                {
                    info.x_offset = x;
                    info.y_offset = y;
                }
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

        public void SetWaveEx(RGBColor color1, RGBColor color2, int p1, int p2, int p3, int p4)
        {
            WriteAll("SetWaveEx", 0, color1, color2, p1, p2, p3, p4);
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
        /// frame: bytes 5-7 the base colour, byte 8 the number N of colours from byte 9. The N
        /// colours are spread over the panels in order (panel i of P takes colour i*N/P); with N 0
        /// every panel takes the base colour. Logged as the panels' colours and mode.
        /// </summary>
        public void setDynamicLight(byte[] frame, int mode)
        {
            int count = frame[8];
            lock (locker)
            {
                foreach (NanoleafInfo info in dicNanoleafInfos.Values)
                {
                    if (!info.connection)
                        continue;
                    RGBColor[] colors = new RGBColor[panels[info.id]];
                    for (int n = 0; n < colors.Length; n++)
                    {
                        int at = count > 0 ? 9 + 3 * (n * count / colors.Length) : 5;
                        colors[n] = new RGBColor(frame[at], frame[at + 1], frame[at + 2]);
                    }
                    Write(info, "setDynamicLight", 0, colors, mode);
                }
            }
        }

        /// <summary>The description's controllers: id, ip, pairing button, optional panel count.</summary>
        private static List<string[]> Controllers()
        {
            return Hardware.Items("nanoleaf").Where(w => w.Length >= 3).ToList();
        }

        /// <summary>
        /// Brings each controller in line with its description line: available when listed,
        /// connected when also paired, with the line's number of panels. Controllers that become
        /// connected get the current brightness.
        /// </summary>
        private void Connect(List<NanoleafInfo> infos)
        {
            List<string[]> controllers = Controllers();
            foreach (NanoleafInfo info in infos)
            {
                string[] controller = controllers.FirstOrDefault(w => w[0] == info.id);
                bool was = info.connection;
                info.available = controller != null;
                info.connection = info.save && controller != null;
                panels.Remove(info.id);
                if (controller == null)
                    continue;
                info.instance = controller[1];
                if (!info.connection)
                    continue;
                panels[info.id] = controller.Length > 3 ? int.Parse(controller[3], CultureInfo.InvariantCulture) : 9;
                if (!was)
                    Write(info, "SetBrightness", 0, brightness, "");
            }
        }

        private void WriteAll(string call, int light, params object[] args)
        {
            lock (locker)
                foreach (NanoleafInfo info in dicNanoleafInfos.Values)
                    if (info.connection)
                        Write(info, call, light, args);
        }

        /// <summary>Logs the call for the controller's panels that light names: 0 all, else that panel.</summary>
        private void Write(NanoleafInfo info, string call, int light, params object[] args)
        {
            List<int> hit = new List<int>();
            for (int n = 1; n <= panels[info.id]; n++)
                if (light == 0 || light == n)
                    hit.Add(n);
            if (hit.Count > 0)
                Hardware.Log("Nanoleaf " + info.id, call, new object[] { hit.ToArray() }.Concat(args).ToArray());
        }
    }
}
