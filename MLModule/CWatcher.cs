using System;
using System.Management;

namespace MLModule
{
    /// <summary>Win32_PowerManagementEvent.EventType values the UI acts on.</summary>
    public enum PowerEvent
    {
        SUSPEND = 4,
        RESUMESUSPEND = 7
    }

    /// <summary>Reads the WMI events the UI's watchers receive.</summary>
    public static class CWatcher
    {
        /// <summary>
        /// "VID_xxxx&amp;PID_xxxx" (upper case) from the PNPDeviceID of the event's TargetInstance
        /// (an __InstanceCreationEvent/__InstanceDeletionEvent of a PnP entity), or "" when it has none.
        /// </summary>
        public static string GetUSBPNPDeviceID(EventArrivedEventArgs e)
        {
            ManagementBaseObject device = (ManagementBaseObject)e.NewEvent["TargetInstance"];
            string pnpDeviceID = Convert.ToString(device["PNPDeviceID"]).ToUpperInvariant();

            int start = pnpDeviceID.IndexOf("VID_");
            if (start < 0 || pnpDeviceID.Length < start + 17 || pnpDeviceID.Substring(start + 8, 5) != "&PID_")
                return "";
            return pnpDeviceID.Substring(start, 17);
        }

        /// <summary>The EventType of a Win32_PowerManagementEvent; values other than 4 and 7 pass through unnamed.</summary>
        public static PowerEvent GetPowerEventType(EventArrivedEventArgs e)
        {
            return (PowerEvent)Convert.ToInt32(e.NewEvent["EventType"]);
        }
    }
}
