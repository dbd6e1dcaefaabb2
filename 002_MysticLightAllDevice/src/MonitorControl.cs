/*
 * Switches the display off by broadcasting a system power command. It switches the display back on
 * by faking a tiny mouse movement, because input wakes a display that was powered down.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace MysticLight_AllDevice
{
    class MonitorControl
    {
        /// <summary>
        /// These are the lParam values SC_MONITORPOWER accepts: -1 means on, 1 low power and 2 off.
        /// </summary>
        private enum MonitorState
        {
            MONITOR_ON = -1,
            MONITOR_OFF = 2,
            MONITOR_STANBY = 1
        }

        [DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hWnd, int hMsg, int wParam, int lParam);
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MONITORPOWER = 0xF170;

        [DllImport("user32")]
        static extern IntPtr GetActiveWindow();

        [DllImport("user32")]
        static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, UIntPtr dwExtraInfo);

        const int MOUSEEVENTF_MOVE = 0x0001;

        public static void MonitorOnOff(bool OnOff)
        {
            int nValue = 0;
            if (OnOff)
            {
                // Moves the pointer one pixel down and, 40 ms later, one pixel back, so the cursor
                // ends where it started.
                mouse_event(MOUSEEVENTF_MOVE, 0, 1, 0, UIntPtr.Zero);
                Thread.Sleep(40);
                mouse_event(MOUSEEVENTF_MOVE, 0, -1, 0, UIntPtr.Zero);
                return;
            }
            else
                nValue = (int)MonitorState.MONITOR_OFF;

            // Reached only when OnOff is false. HWND_BROADCAST sends the command to every
            // top-level window.
            SendMessage(HWND_BROADCAST, WM_SYSCOMMAND, SC_MONITORPOWER, nValue);
        }

    }

}
