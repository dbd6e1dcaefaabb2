// Stand-in for System.Management's ManagementEventWatcher (WMI off Windows). After Start() a
// background thread polls the source the event query names and raises EventArrived on that thread:
//   RegistryValueChangeEvent (Hive 'HKEY_LOCAL_MACHINE', KeyPath, ValueName): the value is read
//     about every 100 ms; every change from the value seen before (created, changed, removed)
//     raises an event whose NewEvent has Hive, KeyPath and ValueName. A rewrite of the same value
//     is not seen. Mono keeps HKLM in files, and one copy of a key per process while a key on it
//     is open; so that values other processes write reach this process and are not erased by its
//     next save, each read first takes into every copy this process holds of a key under the
//     AmbientLink root or LED_Sync the values whose entry in the key's file changed since the
//     last look (unless this process changed them meanwhile). Without a copy the key's file is
//     read, the key left unopened.
//   __InstanceCreationEvent ... TargetInstance ISA 'Win32_PnPEntity': the "hid" lines of the
//     stand-in hardware description are read about every 250 ms (WITHIN is not waited for); every
//     line that appears raises an event whose NewEvent["TargetInstance"] is that Win32_PnPEntity.
//   Any other event (other hives, power events, ...): this machine has no source for it, so the
//     watcher starts and never fires.
// A handler's exception is written to stderr and polling goes on.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using StandIn;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
        public ManagementBaseObject NewEvent { get; private set; }

        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }
    }

    public class ManagementEventWatcher : IDisposable
    {
        readonly string query;
        Thread thread;
        ManualResetEvent stopping;

        public event EventArrivedEventHandler EventArrived;

        public ManagementEventWatcher(EventQuery query)
        {
            this.query = query.QueryText;
        }

        public ManagementEventWatcher(string query)
        {
            this.query = query;
        }

        /// <summary>The value or the devices present are read before Start returns; changes after that raise events.</summary>
        public void Start()
        {
            if (thread != null)
                return;
            ManualResetEvent stop = stopping = new ManualResetEvent(false);
            List<WqlCondition> conditions = Wql.Conditions(query);
            string className = Wql.ClassName(query);
            ThreadStart poll;
            if (string.Equals(className, "RegistryValueChangeEvent", StringComparison.OrdinalIgnoreCase)
                && string.Equals(Wql.Value(conditions, "Hive"), "HKEY_LOCAL_MACHINE", StringComparison.OrdinalIgnoreCase))
            {
                string keyPath = Wql.Value(conditions, "KeyPath");
                string valueName = Wql.Value(conditions, "ValueName");
                string seen = Steady(() => ReadValue(keyPath, valueName));
                poll = () => PollRegistry(keyPath, valueName, seen, stop);
            }
            else if (string.Equals(className, "__InstanceCreationEvent", StringComparison.OrdinalIgnoreCase)
                && string.Equals(Wql.Value(conditions, "TargetInstance"), "Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
            {
                List<string> seen = HidLines();
                poll = () => PollPnPEntities(seen, stop);
            }
            else
            {
                poll = () => stop.WaitOne();
            }
            thread = new Thread(poll) { IsBackground = true, Name = "ManagementEventWatcher " + className };
            thread.Start();
        }

        public void Stop()
        {
            if (thread == null)
                return;
            stopping.Set();
            if (thread != Thread.CurrentThread)
                thread.Join();
            thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        void PollRegistry(string keyPath, string valueName, string seen, ManualResetEvent stop)
        {
            while (!stop.WaitOne(100))
            {
                string now = Steady(() => ReadValue(keyPath, valueName));
                if (now == seen || stop.WaitOne(0))
                    continue;
                seen = now;
                var newEvent = new ManagementBaseObject("RegistryValueChangeEvent");
                newEvent.With("Hive", "HKEY_LOCAL_MACHINE").With("KeyPath", keyPath).With("ValueName", valueName);
                Raise(newEvent);
            }
        }

        void PollPnPEntities(List<string> seen, ManualResetEvent stop)
        {
            while (!stop.WaitOne(250))
            {
                List<string> now = HidLines();
                var before = new List<string>(seen);
                seen = now;
                foreach (string line in now)
                {
                    if (before.Remove(line) || stop.WaitOne(0))
                        continue;
                    var newEvent = new ManagementBaseObject("__InstanceCreationEvent");
                    newEvent.With("TargetInstance", Win32.PnPEntity(line.Split(' ')));
                    Raise(newEvent);
                }
            }
        }

        void Raise(ManagementBaseObject newEvent)
        {
            EventArrivedEventHandler handler = EventArrived;
            if (handler == null)
                return;
            try
            {
                handler(this, new EventArrivedEventArgs(newEvent));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("ManagementEventWatcher: EventArrived handler threw: " + e);
            }
        }

        /// <summary>The "hid" lines (VID and PID), one entry per device present.</summary>
        static List<string> HidLines()
        {
            string text = Steady(() =>
            {
                var lines = new List<string>();
                foreach (string[] hid in Hardware.Items("hid"))
                    if (hid.Length >= 2)
                        lines.Add(hid[0] + " " + hid[1]);
                return string.Join("\n", lines);
            });
            return text.Length == 0 ? new List<string>() : new List<string>(text.Split('\n'));
        }

        static string Text(object value)
        {
            if (value == null)
                return null;
            var bytes = value as byte[];
            if (bytes != null)
                return "binary:" + BitConverter.ToString(bytes);
            var strings = value as string[];
            if (strings != null)
                return "multi:" + string.Join("\0", strings);
            return value.GetType().Name + ":" + Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as text with its kind, or null when the key or the value is absent.
        /// Mono keeps one copy of a key's values per process while a RegistryKey on it is open (and
        /// Registry.GetValue/SetValue never close theirs), so that process would not see what another
        /// process writes, and its next save would write the stale copy over it. So, under Mono's own
        /// registry lock, every copy this process holds of a key under the AmbientLink root or
        /// LED_Sync first takes each value whose entry in the key's file changed since this process
        /// last read the file, unless the copy changed that value meanwhile (this process's own
        /// write, saved or not). The value is read from the key's copy, or from its file when this
        /// process holds none (opening and closing the key here would make Mono drop the copy that
        /// other keys of that name share, with what they have not saved).
        /// </summary>
        static string ReadValue(string keyPath, string valueName)
        {
            Type handler = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            var dirs = (System.Collections.Hashtable)handler.GetField("dir_to_handler", all).GetValue(null);
            string watched = System.IO.Path.GetFullPath(System.IO.Path.Combine((string)handler.GetProperty("MachineStore", all).GetValue(null),
                "LocalMachine", keyPath.Replace('\\', '/').ToLowerInvariant(), "values.xml"));
            lock (handler)
            {
                System.Collections.Hashtable found = null;
                foreach (System.Collections.DictionaryEntry entry in dirs)
                {
                    string dir = ((string)entry.Key).Replace('\\', '/').ToLowerInvariant();
                    if (!dir.Contains("/pelravel/ambientlink") && !dir.EndsWith("/pelravel/led_sync"))
                        continue;
                    var values = (System.Collections.Hashtable)handler.GetField("values", all).GetValue(entry.Value);
                    string file = System.IO.Path.GetFullPath((string)handler.GetField("file", all).GetValue(entry.Value));
                    if (file == watched)
                        found = values;
                    lock (values)
                        Look(file, values);
                }
                if (found != null)
                    lock (found)
                        return Text(found[valueName]);
                if (!System.IO.File.Exists(watched))
                    return null;
                if (!Look(watched, null))
                    throw new System.Xml.XmlException(watched + " is being written");
                string value;
                Seen[watched].Item2.TryGetValue(valueName, out value);
                return value;
            }
        }

        /// <summary>Per key file: its text and values (as text) when this process last read it.</summary>
        static readonly Dictionary<string, Tuple<string, Dictionary<string, string>>> Seen = new Dictionary<string, Tuple<string, Dictionary<string, string>>>();

        /// <summary>
        /// Reads the key's file; when it changed since the last read, the copy (if any) takes the
        /// values changed in it that the copy left as they were. False when there is no file, or it
        /// is being written.
        /// </summary>
        static bool Look(string file, System.Collections.Hashtable copy)
        {
            string text;
            try
            {
                text = System.IO.File.ReadAllText(file);
            }
            catch (System.IO.IOException)
            {
                return false; // no file yet
            }
            Tuple<string, Dictionary<string, string>> seen;
            if (Seen.TryGetValue(file, out seen) && seen.Item1 == text)
                return true;
            Dictionary<string, object> stored = StoredValues(text);
            if (stored == null)
                return false;
            if (copy != null && seen != null)
                foreach (KeyValuePair<string, object> value in stored)
                {
                    string was;
                    seen.Item2.TryGetValue(value.Key, out was);
                    if (value.Value != OtherKind && was != Text(value.Value) && was == Text(copy[value.Key]))
                        copy[value.Key] = value.Value;
                }
            Seen[file] = Tuple.Create(text, Describe(stored));
            return true;
        }

        /// <summary>The values of a key's file as Mono keeps them (string, int, bytearray, qword; other kinds as OtherKind, not taken); null when not whole.</summary>
        static Dictionary<string, object> StoredValues(string text)
        {
            var doc = new System.Xml.XmlDocument();
            try
            {
                doc.LoadXml(text);
            }
            catch (System.Xml.XmlException)
            {
                return null; // caught while a process writes it: read at the next poll
            }
            var values = new Dictionary<string, object>();
            foreach (System.Xml.XmlElement value in doc.GetElementsByTagName("value"))
            {
                string name = value.GetAttribute("name");
                switch (value.GetAttribute("type"))
                {
                    case "string": values[name] = value.InnerText; break;
                    case "int": values[name] = int.Parse(value.InnerText, CultureInfo.InvariantCulture); break;
                    case "qword": values[name] = long.Parse(value.InnerText, CultureInfo.InvariantCulture); break;
                    case "bytearray": values[name] = Convert.FromBase64String(value.InnerText); break;
                    default: values[name] = OtherKind; break;
                }
            }
            return values;
        }

        static readonly object OtherKind = new object();

        static Dictionary<string, string> Describe(System.Collections.IDictionary values)
        {
            var described = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry value in values)
                described[(string)value.Key] = Text(value.Value);
            return described;
        }

        /// <summary>
        /// A reading that two reads 20 ms apart agree on (or the last of five), so that a file caught
        /// half written by another process (registry or hardware description) does not count as a change.
        /// </summary>
        static string Steady(Func<string> read)
        {
            string last = Read(read);
            for (int i = 0; i < 4; i++)
            {
                Thread.Sleep(20);
                string now = Read(read);
                if (now == last)
                    return now;
                last = now;
            }
            return last;
        }

        static string Read(Func<string> read)
        {
            try
            {
                return read();
            }
            catch (Exception e)
            {
                return "error:" + e.Message;
            }
        }
    }
}
