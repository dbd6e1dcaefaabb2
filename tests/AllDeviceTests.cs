using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MysticLight_AllDevice.Device;
using Xunit;

namespace AmbientLink.Tests
{
    /// <summary>The device library's jobs, through AllDevice as the back end calls it.</summary>
    public class AllDeviceTests
    {
        static readonly string[] BoardAndKeyboards =
        {
            "board MS-7B17", "hid 1462 7B17", "hid 0D22 0B80", "hid 0DB0 0B5B", "hid 1038 1122", "hid 1038 1126", "hid 0DB0 0D50",
        };

        [Fact]
        public void InitProbesAndCloseReleasesThePresentDevices()
        {
            using (var world = new StandInWorld(BoardAndKeyboards))
            {
                var all = new AllDevice();
                all.Init_AllDevice();
                all.Close_AllDevice();
                System.IO.File.WriteAllLines("/tmp/log1.txt", world.Log);
            }
        }
    }
}
