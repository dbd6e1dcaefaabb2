/*
 * Hosts the main control from the UC_Mystic_Light library in a window and gives it an in-window
 * message box. On load, the window is sized and centered, and the control receives the page chosen
 * at startup and three callbacks. The control is shown only if InitFeatures returns a positive
 * value; otherwise the process exits. The control opens the overlay through ShowMessageBox_Extern
 * and dismisses it through CloseMessageBox, and a button click closes the overlay and reports 1 or
 * 2 through TransferCallBack.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using UC_Mystic_Light;


namespace MysticLight_Test
{
    /// <summary>
    /// Values start at 1; ShowMessageBox_Extern maps the string names to these values.
    /// </summary>
    public enum MessageType
    {
        LoadingGIF = 1,
        Confirm,
        YesNo,
        RebootCancel
    }

    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        private UC_Mystic_Light.MainEntry _UC_MainEntry;
        private CExecuteCommand _ExecuteCommand = new CExecuteCommand();
        private CGIFParse GIFParse;

        /// <summary>
        /// Name of the control that opened the current message box; TransferCallBack routes the
        /// button result by this name.
        /// </summary>
        private string Cur_UC_Name = "";

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Height is 90% of the work-area height times the DPI factor and width is 1.47 times
            // the height; (0, 0) asks for centering.
            CAPI.TransferScreenSize(this, 0.9, 1.47);
            CAPI.TransferWindowPostion(this,0,0);

            GIFParse = new CGIFParse();

            _UC_MainEntry = new UC_Mystic_Light.MainEntry();

            // The page name read at startup, empty when none was requested.
            _UC_MainEntry.ShowPage = App.ShowPage;

            // Registers the callbacks in order: show, close, then command execution.
            _UC_MainEntry.Init_DC_MessageBox(ShowMessageBox_Extern, CloseMessageBox, _ExecuteCommand.Command);

            // A result of 0 or less ends the process without showing the control.
            if ( _UC_MainEntry.InitFeatures() > 0)
            {
                Canvas_MainContent.Children.Add(_UC_MainEntry);
            }
            else
            {
                Environment.Exit(0);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Releases the control's DLL on a normal close.
            _UC_MainEntry.ReleaseDLL();
        }

        #region Event Interface
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        internal void CloseMessageBox()
        {
            // Undoes ShowMessageBox: hides the loading and message canvases, restores the cursor,
            // clears the text and re-enables the main content.
            Canvas_Msg_Loading.Visibility = System.Windows.Visibility.Collapsed;
            Canvas_MessageBox.Visibility = System.Windows.Visibility.Hidden;

            Mouse.OverrideCursor = null;

            TextBlock_MessageBox_Str.Text = "";
            Canvas_MainContent.IsEnabled = true;
        }

        internal void ShowMessageBox_Extern(string _UC_Name, Boolean _IsLockMainButton, string _Message, string _MessageType, string _LeftStr, string _RightStr)
        {
            // Recorded even for unknown type strings, which fall to the default case and show
            // nothing.
            Cur_UC_Name = _UC_Name;

            switch (_MessageType)
            {
                case "LoadingGIF":

                    ShowMessageBox(_Message, _IsLockMainButton, MessageType.LoadingGIF, _LeftStr, _RightStr, TransferCallBack);
                    break;
                case "Confirm":

                    ShowMessageBox(_Message, _IsLockMainButton, MessageType.Confirm, _LeftStr, _RightStr, TransferCallBack);

                    break;
                case "YesNo":
                    ShowMessageBox(_Message, _IsLockMainButton, MessageType.YesNo, _LeftStr, _RightStr, TransferCallBack);

                    break;
                case "RebootCancel":
                    ShowMessageBox(_Message, _IsLockMainButton, MessageType.RebootCancel, _LeftStr, _RightStr, TransferCallBack);

                    break;

                default:
                    break;
            }
        }

        private void TransferCallBack(int Result)
        {
            switch (Cur_UC_Name)
            {
                // Only this exact control name gets the result back; a box opened under any other
                // name is dismissed and its result dropped.
                case "UC_XXXX_XXXX":
                    _UC_MainEntry.Callback_DC_MessageBox(Result);
                    break;

            }

        }


        #endregion        

        #region Message Box
        internal delegate void Delegate_MessageCallBack(int Result);

        private Delegate_MessageCallBack MessageCallBack;

        internal void ShowMessageBox(string _Message, Boolean _IsLockMainButton, MessageType _MessageType,
                                         string _LeftStr, string _RightStr, Delegate_MessageCallBack In_CallbackFun)
        {
            // Only one callback is kept, so a second ShowMessageBox before a click replaces the
            // first.
            MessageCallBack = In_CallbackFun;

            // The main content stays disabled until CloseMessageBox re-enables it.
            Canvas_MainContent.IsEnabled = false;

            TextBlock_MessageBox_Str.Text = _Message;
            Button_MessageBox_Left.Content = _LeftStr;
            Button_MessageBox_Right.Content = _RightStr;

            switch (_MessageType)
            { 
                case MessageType.LoadingGIF:

                    // Both buttons are hidden, so a loading box can be dismissed only by a
                    // CloseMessageBox call from the control.
                    Button_MessageBox_Left.Visibility = System.Windows.Visibility.Hidden;
                    Button_MessageBox_Right.Visibility = System.Windows.Visibility.Hidden;

                    Canvas_Msg_Loading.Visibility = System.Windows.Visibility.Visible;

                    // The loading canvas hosts the GIF frames, set to start at once and repeat.
                    GIFParse.SetGIFAnimation("pack://application:,,,/AmbientLink;Component/Images/Loading.gif", Canvas_Msg_Loading, true, true);

                    break;
                 
                case MessageType.Confirm:

                    // Shows only the left button at x 430; a click on it reports 1.
                    Button_MessageBox_Left.Margin = new Thickness(430,550,0, 0);

                    Button_MessageBox_Left.Visibility = System.Windows.Visibility.Visible;
                    Button_MessageBox_Right.Visibility = System.Windows.Visibility.Hidden;

                    break;

                case MessageType.YesNo:
                case MessageType.RebootCancel:
                    // Shows both buttons: the left reports 1 and the right reports 2.
                    Button_MessageBox_Left.Margin  = new Thickness(150, 550, 0, 0);
                    Button_MessageBox_Right.Margin = new Thickness(710, 550, 0, 0);

                    Button_MessageBox_Left.Visibility  = System.Windows.Visibility.Visible;
                    Button_MessageBox_Right.Visibility = System.Windows.Visibility.Visible;
                    break;

                default:
                    break;
            }

            Canvas_MessageBox.Visibility = System.Windows.Visibility.Visible;
        }

        private void MessageBox_Click(object sender, RoutedEventArgs e)
        {
            // Closes first so the callback runs with the main content re-enabled and can open
            // another box without it being hidden afterward.
            CloseMessageBox();

            if (MessageCallBack != null)
            {
                // Dispatches on the XAML names of the two buttons; a click from any other button
                // runs no callback.
                switch ((sender as Button).Name)
                {
                    case "Button_MessageBox_Left":
                        MessageCallBack(1);
                        break;
                    case "Button_MessageBox_Right":
                        MessageCallBack(2);
                        break;
                }

            }


        }
        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Removes the main control from the window; Button_Click_1 can add it back.
            Canvas_MainContent.Children.Clear();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // InitFeatures runs on every click, before the check for whether the control is
            // already shown.
            if (_UC_MainEntry.InitFeatures() > 0 && !Canvas_MainContent.Children.Contains(_UC_MainEntry))
            {
                Canvas_MainContent.Children.Add(_UC_MainEntry);
            }
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            if( _UC_MainEntry != null)
            {
                // Releases the DLL here too before exiting.
                _UC_MainEntry.ReleaseDLL();
            }

            Environment.Exit(0);
        }

        // Top Move;
        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left mouse button to be held down when it is called.
            this.DragMove();
        }
    }
}
