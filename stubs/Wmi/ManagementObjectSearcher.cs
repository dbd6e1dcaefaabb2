// Stand-in for System.Management's ManagementObjectSearcher (WMI off Windows): the classes the
// code queries are answered from the stand-in hardware description (StandIn.Hardware):
//   Win32_BaseBoard  one object for the "board" line: Product = its first word, Manufacturer = the
//                    rest of the line (e.g. "board MS-7B10 Some Maker Inc."), null when absent
//   Win32_PnPEntity  one object per "hid" line (a HID-class device)
// Any other class gives an empty collection. The WHERE clause's = and LIKE tests are applied.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>The scope (namespace) is not used: every class the code asks for is in root\CIMV2.</summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<WqlCondition> conditions = Wql.Conditions(query);
            var found = new List<ManagementBaseObject>();
            foreach (ManagementObject o in Win32.Instances(Wql.ClassName(query)))
            {
                bool all = true;
                foreach (WqlCondition c in conditions)
                {
                    object value = HasProperty(o, c.Name) ? o[c.Name] : null;
                    all &= c.Matches(value as string);
                }
                if (all)
                    found.Add(o);
            }
            return new ManagementObjectCollection(found);
        }

        static bool HasProperty(ManagementBaseObject o, string name)
        {
            foreach (PropertyData p in o.Properties)
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>
    {
        readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The WMI classes the stand-in hardware description can answer.</summary>
    internal static class Win32
    {
        /// <summary>HIDClass, the device class of every "hid" line.</summary>
        public const string HidClassGuid = "{745a17a0-74d3-11d0-b6fe-00a0c90f57da}";

        public static List<ManagementObject> Instances(string className)
        {
            var list = new List<ManagementObject>();
            if (string.Equals(className, "Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string[] board in Hardware.Items("board"))
                {
                    if (board.Length == 0)
                        continue;
                    var o = new ManagementObject("Win32_BaseBoard");
                    o.With("Product", board[0]);
                    o.With("Manufacturer", board.Length > 1 ? string.Join(" ", board, 1, board.Length - 1) : null);
                    list.Add(o);
                }
            }
            else if (string.Equals(className, "Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string[] hid in Hardware.Items("hid"))
                    if (hid.Length >= 2)
                        list.Add(PnPEntity(hid));
            }
            return list;
        }

        public static ManagementObject PnPEntity(string[] hid)
        {
            string id = Hardware.PnpId(hid);
            var o = new ManagementObject("Win32_PnPEntity");
            o.With("PNPDeviceID", id);
            o.With("DeviceID", id);
            o.With("ClassGuid", HidClassGuid);
            o.With("Name", "HID-compliant device");
            return o;
        }
    }
}
