using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AmbientLink.Tests
{
    /// <summary>
    /// A fresh stand-in hardware description and hardware log for one test, in a folder of its own.
    /// </summary>
    public sealed class StandInWorld : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "ambientlink-" + Guid.NewGuid().ToString("N"));
        public string DescriptionPath => Path.Combine(Dir, "hardware.txt");
        public string LogPath => Path.Combine(Dir, "hardware.log");

        public StandInWorld(params string[] description)
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllLines(DescriptionPath, description);
            Environment.SetEnvironmentVariable("AMBIENTLINK_HARDWARE", DescriptionPath);
            Environment.SetEnvironmentVariable("AMBIENTLINK_HARDWARE_LOG", LogPath);
        }

        public void Add(string line) => File.AppendAllText(DescriptionPath, line + Environment.NewLine);

        /// <summary>Replaces the description in one step, so that no device reads it half written.</summary>
        public void Rewrite(IEnumerable<string> lines)
        {
            File.WriteAllLines(DescriptionPath + ".new", lines);
            File.Replace(DescriptionPath + ".new", DescriptionPath, null);
        }

        /// <summary>The hardware log, read without denying the stand-ins' writes (Mono throws on a write the reader does not share).</summary>
        public string[] Log
        {
            get
            {
                if (!File.Exists(LogPath))
                    return new string[0];
                var lines = new List<string>();
                using (var reader = new StreamReader(new FileStream(LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                    for (string line; (line = reader.ReadLine()) != null;)
                        lines.Add(line);
                return lines.ToArray();
            }
        }

        public void ClearLog() => File.Delete(LogPath);

        /// <summary>Waits up to the timeout (by default a registry round trip: the inputs cross the registry) for a log line containing every given part.</summary>
        public string WaitFor(params string[] parts) => WaitFor(RegistryRoundTripMs, parts);

        public string WaitFor(int timeoutMs, params string[] parts)
        {
            string found = null;
            Eventually(() => (found = Log.FirstOrDefault(l => parts.All(l.Contains))) != null, timeoutMs);
            Assert.True(found != null, "no log line with: " + string.Join(" & ", parts) + "\n" + string.Join("\n", Log.Reverse().Take(30)));
            return found;
        }

        /// <summary>Long enough for a registry value to cross within this process: Mono saves a dropped key 3 s after its write, and a command and its answer can each wait for one save.</summary>
        public const int RegistryRoundTripMs = 10000;

        public static bool Eventually(Func<bool> condition, int timeoutMs = RegistryRoundTripMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
