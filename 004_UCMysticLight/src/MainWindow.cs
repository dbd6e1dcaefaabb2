namespace UC_Mystic_Light
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Same signature as EventArrivedEventHandler, so one method can serve either delegate.
        /// </summary>
        public delegate void Delegate_EventWatcher(object sender, System.Management.EventArrivedEventArgs e);
        private enum AllSyncStyle
        {
            /// <summary>
            /// Off is 0, so an unset AllSyncStyle means Off.
            /// </summary>
            Off,
            Rainbow,
            ColorShift,
            Lapped,
            Sequence,
            Music,
            Marquee,
            Breathing,
            Flashing,
            NoAnimation
        }
        private enum ResetBtArray
        {
            Insert,
            Remove
        }

        private sealed partial class ag
        {
            public bool IsMainDevice(MLModule.PartItem x)
            {
                return (x.MainDevice == this.gn.items[this.i]);
            }
        }

        private sealed class SecondMainDeviceMatcher
        {
            public y owner;

            public int i;
            /// <summary>
            /// Reads items[i] on every call, so i must stay within owner.items while this predicate
            /// is in use, and changing i afterwards changes which device matches.
            /// </summary>
            public bool IsMainDevice(MLModule.PartItem x)
            {
                return (x.MainDevice == this.owner.items[this.i]);
            }
        }

        private sealed class ThirdMainDeviceMatcher
        {
            public y owner;

            public int i;
            public bool IsMainDevice(MLModule.PartItem x)
            {
                return (x.MainDevice == this.owner.items[this.i]);
            }
        }
    }
}
