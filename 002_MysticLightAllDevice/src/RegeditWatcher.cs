/*
 * Starts a registry watcher chosen by the callback's method name. Only a callback whose method
 * text contains "DemoSyncWatcher" gets a WMI watch, on the Value entry under
 * CRegistry.PELRAVEL_Project_Path in HKEY_LOCAL_MACHINE. That callback then runs on each change,
 * and any other callback starts nothing.
 */
using System;
using System.Management;
using MLModule;

namespace MysticLight_AllDevice
{
    public static class RegeditWatcher
    {
        public delegate void Delegate_EventWatcher(object sender, EventArrivedEventArgs e);

        private static ManagementEventWatcher RegEvent_DemoSync_Watcher = null;

        public static void StartWatcher(Delegate_EventWatcher In_CallbackFun)
        {
            // Convert.ToString on the MethodInfo yields its signature text, including the method
            // name. Both StartWatcher and StopWatcher search that text.
            string In_MethodName = System.Convert.ToString(In_CallbackFun.Method);
            // Stops any earlier DemoSync watcher first, so repeated starts leave only one running.
            StopWatcher(In_MethodName);
            if (In_MethodName.IndexOf("DemoSyncWatcher") > -1)
            {
                // Backslashes in the key path are doubled because WQL string literals treat the
                // backslash as an escape character.
                EventQuery RegistryChangeEventQuery = new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " + "WHERE Hive = 'HKEY_LOCAL_MACHINE' " + @"AND KeyPath = '" + CRegistry.PELRAVEL_Project_Path.Replace(@"\", @"\\") + "' " + @"AND ValueName = 'Value'");
                RegEvent_DemoSync_Watcher = new ManagementEventWatcher(RegistryChangeEventQuery);
                RegEvent_DemoSync_Watcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                RegEvent_DemoSync_Watcher.Start();
            }
        }

        public static void StopWatcher(string MethodName)
        {            
            if (MethodName.IndexOf("DemoSyncWatcher") > -1 && RegEvent_DemoSync_Watcher != null)
            {
                RegEvent_DemoSync_Watcher.Stop();
                RegEvent_DemoSync_Watcher.Dispose();
                RegEvent_DemoSync_Watcher = null;
            }
        }
    }
}
