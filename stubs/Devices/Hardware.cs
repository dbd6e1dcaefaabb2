// Stand-in for the machine's hardware, which these machines lack: every stand-in device reads the
// plain-text hardware description and writes what reaches the hardware into the hardware log.
//
// Description (path: environment variable AMBIENTLINK_HARDWARE, else hardware.txt beside the program),
// one item a line, words split by blanks, '#' starts a comment:
//   board MS-7B10 [maker]              the motherboard product and maker (Win32_BaseBoard)
//   hid 1462 7B10                      a USB HID device present, VID and PID in hex
//   dram 0xA0 KINGSTON HX432C16PB3A/8  a memory module: SPD address, manufacturer, part number
//   gpu RTX2080_TRIO                   a graphics card the vendor API counts, by model (one word)
//   hue <id> <ip> pressed|released [n]       a Hue bridge found on the network, its link button,
//                                            and its n lights (3 when no count is given)
//   nanoleaf <id> <ip> pressed|released [n]  a Nanoleaf controller, its pairing button, and its n
//                                            panels (9 when no count is given)
//   audio 0.5 0.25                     the render endpoint's two-channel peak level (left, right,
//                                      0 to 1; the first line counts); no line: no render endpoint
// Log (path: AMBIENTLINK_HARDWARE_LOG, else hardware.log beside the program): one line a write.
// Lamp lines: "Hue <id> <call>([lights hit],<the other arguments>)" per connected bridge, and
// "Nanoleaf <id> <call>([panels hit],...)" per connected controller; colours as #RRGGBB.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace StandIn
{
    public static class Hardware
    {
        static readonly object LogLock = new object();

        public static string DescriptionPath
        {
            get { return Environment.GetEnvironmentVariable("AMBIENTLINK_HARDWARE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hardware.txt"); }
        }

        public static string LogPath
        {
            get { return Environment.GetEnvironmentVariable("AMBIENTLINK_HARDWARE_LOG") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hardware.log"); }
        }

        /// <summary>The words after the kind of every description line of that kind, read afresh.</summary>
        public static List<string[]> Items(string kind)
        {
            var items = new List<string[]>();
            if (!File.Exists(DescriptionPath))
                return items;
            foreach (string raw in File.ReadAllLines(DescriptionPath))
            {
                int hash = raw.IndexOf('#');
                string[] words = (hash >= 0 ? raw.Substring(0, hash) : raw).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0 && string.Equals(words[0], kind, StringComparison.OrdinalIgnoreCase))
                    items.Add(words.Skip(1).ToArray());
            }
            return items;
        }

        public static bool HasHid(int vid, int pid)
        {
            return Items("hid").Any(w => w.Length >= 2 && ParseHex(w[0]) == vid && ParseHex(w[1]) == pid);
        }

        /// <summary>True when a listed HID device's PnP id ("VID_xxxx&amp;PID_yyyy") contains the given text.</summary>
        public static bool HasPnp(string pnpIdPart)
        {
            return Items("hid").Any(w => w.Length >= 2 && PnpId(w).IndexOf(pnpIdPart, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static string PnpId(string[] hid)
        {
            return string.Format(@"HID\VID_{0:X4}&PID_{1:X4}\7&1A2B3C4D&0&0000", ParseHex(hid[0]), ParseHex(hid[1]));
        }

        public static int ParseHex(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            int value;
            return int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        public static void Log(string line)
        {
            // Shared for reading and writing: Mono keeps the sharing of the first handle still open, so a
            // reader's handle outliving a write would deny the next one.
            // Mono's Append only seeks to the end at open, and the native stand-ins in this process append
            // too: off Windows both hold an exclusive flock while they write, and this side writes at the
            // end found under it.
            lock (LogLock)
                using (var stream = new FileStream(LogPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                using (var log = new StreamWriter(stream))
                {
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        flock((int)stream.SafeFileHandle.DangerousGetHandle(), LockExclusive);
                    stream.Seek(0, SeekOrigin.End);
                    log.Write(line + Environment.NewLine);
                }
        }

        const int LockExclusive = 2;

        [DllImport("libc")]
        static extern int flock(int fd, int operation);

        public static void Log(string device, string call, params object[] args)
        {
            Log(device + " " + call + "(" + string.Join(",", args.Select(Format)) + ")");
        }

        static string Format(object arg)
        {
            var bytes = arg as byte[];
            if (bytes != null)
                return BitConverter.ToString(bytes).Replace("-", " ");
            var array = arg as Array;
            if (array != null)
            {
                var parts = new List<string>();
                foreach (object o in array)
                    parts.Add(Format(o));
                return "[" + string.Join(" ", parts) + "]";
            }
            return Convert.ToString(arg, CultureInfo.InvariantCulture);
        }
    }
}

namespace StandIn
{
    /// <summary>
    /// A stand-in device on the HID bus: Init opens it when the description lists its VID/PID, and
    /// every call while it is open and still listed is a line in the hardware log ("name call(args)").
    /// </summary>
    public abstract class HidDevice
    {
        readonly string name;
        readonly int vid, pid;
        bool opened;

        protected HidDevice(string name, int vid, int pid)
        {
            this.name = name;
            this.vid = vid;
            this.pid = pid;
        }

        public bool Init()
        {
            opened = Hardware.HasHid(vid, pid);
            return Send("Init");
        }

        public bool CloseDevice()
        {
            Send("CloseDevice");
            opened = false;
            return true;
        }

        protected bool Send(string call, params object[] args)
        {
            if (!opened || !Hardware.HasHid(vid, pid))
                return false;
            Hardware.Log(name, call, args);
            return true;
        }
    }
}
