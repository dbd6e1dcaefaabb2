namespace UC_Mystic_Light
{
    public partial class MainWindow
    {
        /// <summary>
        /// The results the host's message box hands back to MainEntry.Callback_DC_MessageBox:
        /// 1 for the left button, 2 for the right one.
        /// </summary>
        public enum Window_StateIndex
        {
            DC_MsgBox_Left = 1,
            DC_MsgBox_Right = 2
        }
    }
}
