/*
 * Provides the user control that a host application loads, and that builds and shows the lighting
 * window inside it. The constructor merges the language resources and publishes the control, its
 * resources and dispatcher into MainData. The host must call Init_DC_MessageBox before the control
 * unloads, because the unload handler calls the stored close delegate. InitFeatures builds the
 * window on its first call only, and ReleaseDLL closes the window.
 */
using System;
using UC_Mystic_Light;
using NORMEDEX;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Resources;

namespace UC_Mystic_Light
{
    public partial class MainEntry : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Stays 1033 unless the registry supplies OS_LCID. The same number also names the fallback
        /// file 1033.xaml.
        /// </summary>
        private static ushort usSystemDefaultLangID = 1033;
        
        public string ShowPage = "";

        /// <summary>
        /// Per-instance guard, so repeated InitFeatures calls do not build a second MainWindow.
        /// </summary>
        private bool bFirstTimeLoadMLData = false;

        private Delegate_ShowMessageBox DC_ShowMessageBox;
        private Delegate_CloseMessageBox DC_CloseMessageBox;
        public Delegate_ExecuteCommand DC_ExecuteCommand;
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern ushort GetSystemDefaultLangID();

        public delegate void Delegate_CloseMessageBox();
        public delegate void Delegate_ExecuteCommand(string Command);
        public delegate void Delegate_ShowMessageBox(string _UC_Name, bool _IsLockMainButton, string _Message, string _MessageType, string _LeftStr, string _RightStr);
        /// <summary>
        /// The language dictionaries are merged before Resources is published, so
        /// MainData.rMainWindow already holds them.
        /// </summary>
        public MainEntry()
        {
            this.InitializeComponent();

            this.SetLanguageDictionary();

            MainData.rMainWindow = this.Resources;
            MainData.main_entry = this;
            MainData.dispatcher = this.Dispatcher;
  
        }

        /// <summary>
        /// Calls the host's close delegate without a null check, so Init_DC_MessageBox must have
        /// run first.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            DC_CloseMessageBox();
        }

        /// <summary>
        /// Copies ShowPage into MainData before loading, so the MainWindow created in
        /// ProcessLoading can read it. The return value is WindowState as it stands once loading
        /// has run.
        /// </summary>
        public int InitFeatures()
        {
            MainData.ShowPage = this.ShowPage;

            if (bFirstTimeLoadMLData == false)
            {
                this.ProcessLoading();
                bFirstTimeLoadMLData = true;
            }

            return MainData.WindowState;
        }


        public void ResumeAutomatic()
        {

        }

        /// <summary>
        /// Returns 1 whether or not a window existed to close.
        /// </summary>
        public int ReleaseDLL()
        {
            if (MainData.main_window != null)
            {
                MainData.main_window.Button_Close_Click();
            }
            return 1;
        }

        public void Init_DC_MessageBox(Delegate_ShowMessageBox _ShowMessageBox, Delegate_CloseMessageBox _CloseMessageBox, Delegate_ExecuteCommand _ExecuteCommand)
        {
            DC_ShowMessageBox = _ShowMessageBox;
            DC_CloseMessageBox = _CloseMessageBox;
            DC_ExecuteCommand = _ExecuteCommand;
        }

        public void Callback_DC_MessageBox(int Result)
        {
            switch (Result)
            {
                case (int)MainWindow.Window_StateIndex.DC_MsgBox_Left:
                     break;

                case (int)MainWindow.Window_StateIndex.DC_MsgBox_Right:
                    break;
            }
        }

        /// <summary>
        /// Creates a logger named after the executing assembly in the base directory, then the
        /// window. When WindowState is 0 the window is built but never initialised or attached.
        /// </summary>
        private void ProcessLoading()
        {
            MainData.LogMessage = new Class_LogMessage(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, AppDomain.CurrentDomain.BaseDirectory);


            MainData.main_window = new MainWindow();

            if (MainData.WindowState > 0)
            {
                MainData.main_window.Initial();
                // Clearing first keeps the window as the canvas's only child.
                Cv_MainPage.Children.Clear();
                Cv_MainPage.Children.Add(MainData.main_window);
            }
        }

        /// <summary>
        /// Reads OS_LCID and loads Langs/&lt;id&gt;.xaml; for example, a value of 1041 selects
        /// Langs/1041.xaml.
        /// </summary>
        private void SetLanguageDictionary()
        {
            Microsoft.Win32.RegistryKey registryKey = null;

                // Registry32 opens the 32-bit view, which on 64-bit Windows is the WOW6432Node
                // branch.
                registryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
                registryKey = registryKey.OpenSubKey(@"SOFTWARE\PELRAVEL\DragonCenter\MB", false);
                if (registryKey != null)
                {
                    usSystemDefaultLangID = Convert.ToUInt16(registryKey.GetValue("OS_LCID", 1033));
                }

                ResourceDictionary rd = new ResourceDictionary();
                ResourceDictionary rdMobile = new ResourceDictionary();
                // Setting Source loads the file at once, so a missing language file throws here.
                // The catch then loads 1033.xaml, and if Mobile.xaml itself fails, rd gets
                // 1033.xaml too.
                try
                {
                    rdMobile.Source = new Uri(string.Format("pack://application:,,,/UC_Ambient_Link;Component/Langs/Mobile.xaml"), UriKind.RelativeOrAbsolute);
                    rd.Source = new Uri(string.Format("pack://application:,,,/UC_Ambient_Link;Component/Langs/{0}.xaml", usSystemDefaultLangID), UriKind.RelativeOrAbsolute);
                }
                catch (Exception)
                {
                    try
                    {
                        rd.Source = new Uri("pack://application:,,,/UC_Ambient_Link;Component/Langs/1033.xaml", UriKind.RelativeOrAbsolute);
                    }
                    catch (Exception)
                    {

                    }
                }

                // Only dictionaries that loaded are merged. The language dictionary goes in last,
                // so its keys win over Mobile.xaml's in WPF lookup.
                if (rdMobile.Source != null)
                    this.Resources.MergedDictionaries.Add(rdMobile);

                if (rd.Source != null)
                    this.Resources.MergedDictionaries.Add(rd);
            
         

        }
    }
    
}
