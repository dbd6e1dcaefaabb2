// Stand-in for System.Management's ManagementEventWatcher (WMI off Windows). After Start() a
// background thread polls the source the event query names and raises EventArrived on that thread:
//   RegistryValueChangeEvent (Hive 'HKEY_LOCAL_MACHINE', KeyPath, ValueName): the value is read
//     about every 100 ms, opening the key afresh each time (Mono keeps HKLM in files and reads them
//     again when a key is opened anew, so writes by other processes are seen); every change from
//     the value seen before (created, changed, removed) raises an event whose NewEvent has Hive,
//     KeyPath and ValueName. A rewrite of the same value is not seen.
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

        /// <summary>The value as text with its kind, or null when the key or the value is absent.</summary>
        static string ReadValue(string keyPath, string valueName)
        {
            // Read from this process's copy when there is one: closing a key makes Mono drop the copy
            // that every open key of that name shares, and a thread using it meanwhile finds no value.
            System.Collections.Hashtable values = RefreshCachedValue(keyPath, valueName);
            if (values != null)
                lock (values)
                    return Text(values[valueName]);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(valueName);
                // Closing this key can make Mono forget the key's values written in this process
                // and not yet saved (it saves 3 s after a write); the next opener would read the
                // file without them. Saved now, they are not lost.
                if (key != null)
                    key.Flush();
                return Text(value);
            }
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
        /// Mono keeps one copy of a key's values per process while any RegistryKey on it is open, and
        /// the code leaves keys open (Registry.GetValue/SetValue never close theirs), so that process
        /// would never see what another process writes. When this process's copy has nothing unsaved
        /// and the key's file holds another value under the watched name, the copy takes the file's
        /// value. Returns the copy's values, null when there is none (or on Windows).
        /// </summary>
        static System.Collections.Hashtable RefreshCachedValue(string keyPath, string valueName)
        {
            Type handler = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
            if (handler == null)
                return null;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            var dirs = (System.Collections.Hashtable)handler.GetField("dir_to_handler", all).GetValue(null);
            string tail = ("localmachine/" + keyPath.Replace('\\', '/')).ToLowerInvariant();
            object cached = null;
            lock (handler)
                foreach (string dir in dirs.Keys)
                    if (dir.Replace('\\', '/').ToLowerInvariant().EndsWith(tail))
                        cached = dirs[dir];
            if (cached == null)
                return null;
            var values = (System.Collections.Hashtable)handler.GetField("values", all).GetValue(cached);
            object stored;
            try
            {
                stored = StoredValue((string)handler.GetField("file", all).GetValue(cached), valueName);
            }
            catch (System.Xml.XmlException)
            {
                return values; // caught while another process writes it; the next poll reads it whole
            }
            // A value missing from the file may be one this process has not saved yet: only what the
            // file holds is taken.
            if (stored == null || stored == OtherKind)
                return values;
            lock (values)
                if (!(bool)handler.GetField("dirty", all).GetValue(cached) && !Equals(Describe(stored), Describe(values[valueName])))
                    values[valueName] = stored;
            return values;
        }

        /// <summary>The value as Mono's registry file keeps it (string, int, bytearray, qword); null when absent.</summary>
        static object StoredValue(string file, string valueName)
        {
            if (!System.IO.File.Exists(file))
                return null;
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(System.IO.File.ReadAllText(file));
            foreach (System.Xml.XmlElement value in doc.GetElementsByTagName("value"))
            {
                if (value.GetAttribute("name") != valueName)
                    continue;
                switch (value.GetAttribute("type"))
                {
                    case "string": return value.InnerText;
                    case "int": return int.Parse(value.InnerText, CultureInfo.InvariantCulture);
                    case "qword": return long.Parse(value.InnerText, CultureInfo.InvariantCulture);
                    case "bytearray": return Convert.FromBase64String(value.InnerText);
                    default: return OtherKind;
                }
            }
            return null;
        }

        static readonly object OtherKind = new object();

        static string Describe(object value)
        {
            var bytes = value as byte[];
            return bytes != null ? BitConverter.ToString(bytes) : value == null ? null : value.GetType().Name + ":" + value;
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
