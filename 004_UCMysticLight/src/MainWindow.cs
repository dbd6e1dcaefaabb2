/*
 * Declares part of a WPF user control: a delegate type with the WMI event-arrived handler
 * signature, and private enums for lighting sync styles and insert/remove choices.
 */
namespace UC_Mystic_Light
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Any method taking an object sender and an EventArrivedEventArgs fits this delegate.
        /// </summary>
        public delegate void Delegate_EventWatcher(object sender, System.Management.EventArrivedEventArgs e);
        /// <summary>
        /// Values are implicit ints in declaration order (Off = 0 up to NoAnimation = 9), so
        /// reordering members changes their numbers.
        /// </summary>
        private enum AllSyncStyle
        {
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
        /// <summary>
        /// Insert is 0 and Remove is 1.
        /// </summary>
        private enum ResetBtArray
        {
            Insert,
            Remove
        }
    }
}
