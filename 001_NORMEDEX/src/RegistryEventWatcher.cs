/*
 * Watches one registry key and its whole subtree on a background thread and raises RegChanged on
 * each change notification. Start creates the thread only if none is running. Stop signals the
 * shared terminate event and joins the thread. Dispose stops the watcher and makes later Start and
 * Stop calls do nothing. The thread chooses the 64-bit or 32-bit registry view, maps the hive to
 * its predefined handle and opens the key. It then loops: it arms an asynchronous notification and
 * waits on either that notification or the terminate event. Exceptions on the thread are passed to
 * Error, and the thread clears _thread when it exits so IsMonitoring turns false.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;

namespace NORMEDEX
{
    public class RegistryEventWatcher
    {
        #region Public events

        /// <summary>
        /// Raised on the monitor thread, not the caller's, with null event args. Handlers must
        /// marshal to a UI thread themselves.
        /// </summary>
        public event EventHandler RegChanged;
        public event System.IO.ErrorEventHandler Error;

        #endregion

        #region Events
        const UInt32 DELETE = (0x00010000);
        const UInt32 READ_CONTROL = (0x00020000);
        const UInt32 WRITE_DAC = (0x00040000);
        const UInt32 WRITE_OWNER = (0x00080000);
        const UInt32 SYNCHRONIZE = (0x00100000);

        const UInt32 STANDARD_RIGHTS_REQUIRED = (0x000F0000);

        const UInt32 STANDARD_RIGHTS_READ = (0x00020000);
        const UInt32 STANDARD_RIGHTS_WRITE = (0x00020000);
        const UInt32 STANDARD_RIGHTS_EXECUTE = (0x00020000);

        const UInt32 STANDARD_RIGHTS_ALL = (0x001F0000);

        const UInt32 SPECIFIC_RIGHTS_ALL = (0x0000FFFF);
        public const UInt32 REG_NOTIFY_CHANGE_NAME = (0x00000001);
        public const UInt32 REG_NOTIFY_CHANGE_ATTRIBUTES = (0x00000002);
        public const UInt32 REG_NOTIFY_CHANGE_LAST_SET = (0x00000004);
        public const UInt32 REG_NOTIFY_CHANGE_SECURITY = (0x00000008);

        public const UInt32 KEY_QUERY_VALUE = (0x0001);
        public const UInt32 KEY_SET_VALUE = (0x0002);
        public const UInt32 KEY_CREATE_SUB_KEY = (0x0004);
        public const UInt32 KEY_ENUMERATE_SUB_KEYS = (0x0008);
        public const UInt32 KEY_NOTIFY = (0x0010);
        public const UInt32 KEY_CREATE_LINK = (0x0020);
        public const UInt32 KEY_WOW64_64KEY = (0x0100);
        public const UInt32 KEY_WOW64_32KEY = (0x0200);
        public const UInt32 KEY_WOW64_RES = (0x0300);
        /// <summary>
        /// Evaluates to 0x20000 | 0x1 | 0x8 | 0x10 = 0x20019. The mask with ~SYNCHRONIZE clears a
        /// bit that was never set, so the value is unchanged.
        /// </summary>
        public const UInt32 KEY_READ = ((STANDARD_RIGHTS_READ |
                                             KEY_QUERY_VALUE |
                                             KEY_ENUMERATE_SUB_KEYS |
                                             KEY_NOTIFY)
                                             & (~SYNCHRONIZE));
        /// <summary>
        /// Evaluates to 0x20000 | 0x2 | 0x4 = 0x20006.
        /// </summary>
        public const UInt32 KEY_WRITE = ((STANDARD_RIGHTS_WRITE |
                                              KEY_SET_VALUE |
                                              KEY_CREATE_SUB_KEY)
                                              & (~SYNCHRONIZE));
        public const UInt32 KEY_EXECUTE = ((KEY_READ)
                                           & (~SYNCHRONIZE));
        /// <summary>
        /// 0x1F0000 | 0x3F = 0x1F003F. Masking out SYNCHRONIZE (0x100000) leaves 0x0F003F.
        /// </summary>
        public const UInt32 KEY_ALL_ACCESS = ((STANDARD_RIGHTS_ALL |
                                                   KEY_QUERY_VALUE |
                                                   KEY_SET_VALUE |
                                                   KEY_CREATE_SUB_KEY |
                                                   KEY_ENUMERATE_SUB_KEYS |
                                                   KEY_NOTIFY |
                                                   KEY_CREATE_LINK)
                                                  & (~SYNCHRONIZE));
        private const UInt32 ACCESS_SYSTEM_SECURITY = (0x1000000);
        private const UInt32 MAXIMUM_ALLOWED = (0x2000000);
        private const UInt32 GENERIC_READ = (0x80000000);
        private const UInt32 GENERIC_WRITE = (0x40000000);
        private const UInt32 GENERIC_EXECUTE = (0x20000000);
        private const UInt32 GENERIC_ALL = (0x10000000);
        #endregion

        /// <summary>
        /// The unchecked Int32 cast makes these negative numbers. The IntPtr(int) constructor
        /// sign-extends them, so on a 64-bit process they become 0xFFFFFFFF8000000x, the form Win32
        /// expects for predefined handles.
        /// </summary>
        readonly static IntPtr HKEY_CLASSES_ROOT = new IntPtr(unchecked((Int32)0x80000000));
        readonly static IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((Int32)0x80000001));
        readonly static IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((Int32)0x80000002));
        readonly static IntPtr HKEY_USERS = new IntPtr(unchecked((Int32)0x80000003));
        readonly static IntPtr HKEY_PERFORMANCE_DATA = new IntPtr(unchecked((Int32)0x80000004));
        readonly static IntPtr HKEY_CURRENT_CONFIG = new IntPtr(unchecked((Int32)0x80000005));
        readonly static IntPtr HKEY_DYN_DATA = new IntPtr(unchecked((Int32)0x80000006));

        /// <summary>
        /// These registry functions return 0 on success and a Win32 error code otherwise. The loop
        /// below treats any nonzero value as a reason to stop.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyEx", SetLastError = true)]
        static extern int RegOpenKeyEx(IntPtr hKey, string subKey, UInt32 options, UInt32 samDesired,
           out IntPtr phkResult);
        [DllImport("advapi32.dll", EntryPoint = "RegNotifyChangeKeyValue", SetLastError = true)]
        static extern int RegNotifyChangeKeyValue(IntPtr hKey, bool bWatchSubtree, UInt32
           dwNotifyFilter, IntPtr hEvent, bool fAsynchronous);
        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", SetLastError = true)]
        static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// Non-null while a monitor thread exists. Start sets it, MonitorThread clears it on exit,
        /// and IsMonitoring reads it.
        /// </summary>
        Thread _thread;
        /// <summary>
        /// Manual-reset, so once Stop signals it, it stays signaled until the next Start resets it.
        /// </summary>
        ManualResetEvent _eventTerminate = new ManualResetEvent(false);
        object _threadLock = new object();
        bool _disposed = false;

        Microsoft.Win32.RegistryHive KeyHive = Microsoft.Win32.RegistryHive.LocalMachine;
        string SubKey = "";

        /// <summary>
        /// Only stores the hive and subkey. Nothing is opened or checked until Start runs the
        /// thread.
        /// </summary>
        public RegistryEventWatcher(Microsoft.Win32.RegistryHive _KeyHive, string _Subkey)
        {
            KeyHive = _KeyHive;
            SubKey = _Subkey;  
        }
        public void Start()
        {
            if (_disposed)
                return;

            // The lock serializes Start against Stop, so a Stop cannot join a thread that Start is
            // still creating.
            lock (_threadLock)
            {
                // check if already started
                if (IsMonitoring == true)
                    return;

                // Without this reset, a Start after a Stop would find the event still signaled and
                // the new loop would exit at once.
                _eventTerminate.Reset();

                _thread = new Thread(new ThreadStart(MonitorThread));
                // Marked as a background thread, so a running watcher does not keep the process
                // alive at shutdown.
                _thread.IsBackground = true;
                _thread.Start();
            }
        }
        /// <summary>
        /// Blocks until the monitor thread has finished, including any RegChanged handler it is
        /// running, while holding _threadLock.
        /// </summary>
        public void Stop()
        {
            if (_disposed)
                return;

            lock (_threadLock)
            {

                var thread = _thread;
                if (thread != null)
                {
                    _eventTerminate.Set();
                    thread.Join();
                }
            }
        }
        /// <summary>
        /// After this, Start and Stop return immediately.
        /// </summary>
        public void Dispose()
        {

            Stop();

            _disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears _thread on both normal exit and exception, so IsMonitoring turns false and Start
        /// can create a new thread.
        /// </summary>
        void MonitorThread()
        {
            try
            {
                ThreadLoop();
            }
            catch (Exception e)
            {
                OnError(e);
            }
            _thread = null;
        }
        /// <summary>
        /// Returns silently, without raising Error, when the subkey is missing in both views, the
        /// hive is unmapped, or RegOpenKeyEx fails.
        /// </summary>
        void ThreadLoop()
        {
            UInt32 access = 0;
            IntPtr hKey;

            // Determine Key Access  
            Microsoft.Win32.RegistryKey rkCheck_64;
            // Checks the 64-bit view first. If the subkey exists there, access is 0x20000 | 0x1 |
            // 0x10 | 0x100 = 0x20111. Otherwise the 32-bit view gives 0x20211.
            rkCheck_64 = Microsoft.Win32.RegistryKey.OpenBaseKey(KeyHive, Microsoft.Win32.RegistryView.Registry64);
            rkCheck_64 = rkCheck_64.OpenSubKey(SubKey);

            if (rkCheck_64 != null)
            {
                access = (STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_NOTIFY | KEY_WOW64_64KEY);
            }
            else
            {
                Microsoft.Win32.RegistryKey rkCheck_32;
                rkCheck_32 = Microsoft.Win32.RegistryKey.OpenBaseKey(KeyHive, Microsoft.Win32.RegistryView.Registry32);
                rkCheck_32 = rkCheck_32.OpenSubKey(SubKey);

                if (rkCheck_32 != null)
                {
                    access = (STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_NOTIFY | KEY_WOW64_32KEY);
                }
                else
                {
                    return;
                }
            }

            // Determine Hive
            IntPtr hiveKey = HKEY_LOCAL_MACHINE;

            if (KeyHive == Microsoft.Win32.RegistryHive.ClassesRoot)
            {
                hiveKey = HKEY_CLASSES_ROOT;
            }
            else if (KeyHive == Microsoft.Win32.RegistryHive.CurrentUser)
            {
                hiveKey = HKEY_CURRENT_USER;
            }
            else if (KeyHive == Microsoft.Win32.RegistryHive.LocalMachine)
            {
                hiveKey = HKEY_LOCAL_MACHINE;
            }
            else if (KeyHive == Microsoft.Win32.RegistryHive.Users)
            {
                hiveKey = HKEY_USERS;
            }
            else if (KeyHive == Microsoft.Win32.RegistryHive.PerformanceData)
            {
                hiveKey = HKEY_PERFORMANCE_DATA;
            }
            else if (KeyHive == Microsoft.Win32.RegistryHive.CurrentConfig)
            {
                hiveKey = HKEY_CURRENT_CONFIG;
            }
            else if (KeyHive == Microsoft.Win32.RegistryHive.DynData)
            {
                hiveKey = HKEY_DYN_DATA;
            }
            else
            {
                return;
            }

            // Passing the WOW64 flag chosen above makes the native open use the same view in which
            // the key was found.
            int res = RegOpenKeyEx(hiveKey, SubKey, 0, access, out hKey);

            if (res != 0)
            {
                return;
            }

            try
            {
                // Auto-reset, so WaitAny clears it after each notification, and the next loop
                // iteration re-arms it.
                AutoResetEvent eventNotify = new AutoResetEvent(false);
                WaitHandle[] handles = new WaitHandle[2] { eventNotify, _eventTerminate };

                // A zero timeout only polls the terminate event, so the loop stops before
                // re-arming once Stop has signaled.
                while (_eventTerminate.WaitOne(0, true) == false)
                {
                    // With watch-subtree and asynchronous mode both true, the call returns at once
                    // and signals eventNotify on the next change. It must be re-registered on
                    // every iteration.
                    res = RegNotifyChangeKeyValue(hKey, true,
                                                 REG_NOTIFY_CHANGE_NAME | REG_NOTIFY_CHANGE_ATTRIBUTES |
                                                 REG_NOTIFY_CHANGE_LAST_SET | REG_NOTIFY_CHANGE_SECURITY,
                                                 eventNotify.Handle, true);
                    if (res != 0)
                        break;

                    // Index 0 means a change and raises the event. Index 1 means termination, and
                    // the while condition then ends the loop.
                    if (WaitHandle.WaitAny(handles) == 0)
                    {
                        OnRegChanged();
                    }
                }
            }
            // Hive is only closed if valid pointer
            finally
            {
                // Runs on every exit from the loop, including exceptions thrown by RegChanged
                // handlers.
                if (hKey != IntPtr.Zero)
                {
                    RegCloseKey(hKey);
                }
            }
        }
        /// <summary>
        /// Copies the delegate to a local first, so a handler unsubscribed between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnRegChanged()
        {
            EventHandler handler = RegChanged;
            if (handler != null)
                handler(this, null);
        }
        public bool IsMonitoring
        {
            get
            {
                return (_thread != null);
            }
        }
        /// <summary>
        /// Called from MonitorThread with whatever exception ended the loop. It is wrapped in
        /// ErrorEventArgs for subscribers.
        /// </summary>
        protected virtual void OnError(Exception e)
        {
            System.IO.ErrorEventHandler handler = Error;
            if (handler != null)
                handler(this, new System.IO.ErrorEventArgs(e));
        }
    }
}
