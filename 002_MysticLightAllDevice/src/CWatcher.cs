/*
 * Watches Windows Management Instrumentation for newly created Plug and Play devices and raises
 * SupportDeviceArrived when a USB device matches a supported ID. StartWatcher creates the watcher.
 * Its EventArrived callback reads the device's class GUID and PNPDeviceID. ScanSupportDevice maps
 * that ID to a device value, and the shared delegate ch is invoked with that value. The watcher
 * field and ch are static, so the process has one watcher and one subscriber list.
 */
using System;
using System.Management;

namespace MysticLight_AllDevice
{
    public static class CWatcher
    {  
        public delegate void Delegate_EventWatcher(object sender, EventArrivedEventArgs e);
        /// <summary>
        /// Sentinel for "no match". It must differ from every Enum_VALLARADevices value, or that
        /// device would never be reported.
        /// </summary>
        private const int DoNotSupport = 0x29A;

        /// <summary>
        /// Subscriptions are lock-free. Each loop reads ch, builds the combined or reduced
        /// delegate, and stores it with CompareExchange only if ch still holds the value read. If
        /// another thread changed ch in between, the loop retries with the newer value.
        /// </summary>
        public static event EventHandler SupportDeviceArrived
        {
            add
            {
                EventHandler SupportDeviceArrivedHandler;
                EventHandler tmp = ch;
                do
                {
                    SupportDeviceArrivedHandler = tmp;
                    EventHandler newValue = (EventHandler)Delegate.Combine(SupportDeviceArrivedHandler, value);
                    tmp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ch, newValue, SupportDeviceArrivedHandler);
                }
                while (tmp != SupportDeviceArrivedHandler);
            }
            remove
            {
                EventHandler SupportDeviceArrivedHandler;
                EventHandler historicalValue = ch;
                do
                {
                    SupportDeviceArrivedHandler = historicalValue;
                    EventHandler newValue = (EventHandler)Delegate.Remove(SupportDeviceArrivedHandler, value);
                    historicalValue = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ch, newValue, SupportDeviceArrivedHandler);
                }
                while (historicalValue != SupportDeviceArrivedHandler);
            }
        }
        // Create an EventHandler instance and register to the event. 
        static EventHandler ch = new EventHandler(SupportDeviceArrived_EventHanlder);

        /// <summary>
        /// The single active watcher, or null while stopped.
        /// </summary>
        static ManagementEventWatcher USBEventWatcher = null;

        public static void StartWatcher()
        {
            // Releases any earlier watcher first, so calling StartWatcher twice does not leave two
            // watchers raising events.
            StopWatcher();
            // WITHIN 2 makes WMI poll for new Win32_PnPEntity instances every 2 seconds, so an
            // arrival can be reported up to about that late.
            string query = "SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'";

            USBEventWatcher = new ManagementEventWatcher(query);
            // Set up event handler to call when USB device is plugged in 
            USBEventWatcher.EventArrived += new EventArrivedEventHandler(EventWatcher_EventArrived);
            USBEventWatcher.Start();
        }

        public static void StopWatcher()
        {
            if (USBEventWatcher != null)
            {
                 // Clearing the field after Stop and Dispose lets StopWatcher run again, or before
                 // any start, with no effect.
                 USBEventWatcher.Stop();
                 USBEventWatcher.Dispose();
                 USBEventWatcher = null;
            }
        }

        internal static void EventWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            Guid ClassGuidPorts = new Guid("{36fc9e60-c465-11cf-8056-444553540000}");
            Guid ClassGuidUSB = new Guid("{745a17a0-74d3-11d0-b6fe-00a0c90f57da}");

            // Get the properties of the device. 
            ManagementBaseObject device = (ManagementBaseObject)e.NewEvent["TargetInstance"];

            // Check whether the device is a USB device.
            if (device["ClassGuid"] == null)
                return;
            Guid ClassGuid = new Guid((string)device["ClassGuid"]);
            // Only devices whose ClassGuid equals the USB class GUID are scanned.
            if (ClassGuidUSB == ClassGuid)
            {
                foreach (PropertyData p in device.Properties)
                {
                    if (p.Name == "PNPDeviceID")
                    {
                        int Device = ScanSupportDevice(p.Value.ToString());
                        // A match raises the event with the device value boxed as sender and null
                        // EventArgs. The device value therefore reaches handlers only through
                        // sender.
                        if (Device != DoNotSupport)
                            ch(Device, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first Enum_VALLARADevices value, in declared order, whose supported ID
        /// occurs anywhere in PnpDeviceID. If no value matches, it returns DoNotSupport.
        /// </summary>
        private static int ScanSupportDevice(string PnpDeviceID)
        {
            foreach (int device in Enum.GetValues(typeof(Device.AllDevice.Enum_VALLARADevices)))
            {
                if (PnpDeviceID.IndexOf(Device.AllDevice.GetSupportPNPDeviceID(device)) > -1)
                    return device;

                //===============================處理Z390特殊性==============================
                if(device==(int)Device.AllDevice.Enum_VALLARADevices.MB_Z390)
                {
                    // For MB_Z390, each SupportList code is formatted as hexadecimal with no zero
                    // padding. For example, 0x7B17 gives "VID_1462&PID_7B17".
                    int[] SupportList = (int[])Enum.GetValues(typeof(Device.MB_Z390.MB_7B17_LED.SupportList));
                    foreach (int product in SupportList)
                    {
                        // IsDeviceConnect runs only after the ID text matches, because &&
                        // short-circuits.
                        if (PnpDeviceID.IndexOf("VID_1462" + @"&PID_" + product.ToString("X")) > -1 && Device.MB_Z390.MB_7B17_LED.IsDeviceConnect())
                            return device;
                    }
                }
            }

            return DoNotSupport;
        }

        //不需要實體,只用來建立Handler
        private static void SupportDeviceArrived_EventHanlder(object sender, EventArgs e)
        {
        }
    }
}
