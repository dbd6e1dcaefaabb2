/*
 * Renders one selectable device entry as a 375 by 65 background image with a wrapping name label
 * drawn over it on main_canvas, and mirrors the checked state of the PartName toggle in both.
 * Mouse enter, leave and left-button-up each restyle the entry, write iListIndex into the matching
 * shared MainData index, then invoke the matching caller-supplied callback. SetState and the
 * public style methods let an owner repaint entries without invoking any callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;


namespace UC_Mystic_Light
{
    /// <summary>
    /// UserControl_DeviceBTN.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl_DeviceBTN : UserControl
    {
        /// <summary>
        /// Hooks set through the public properties below; each is invoked with no arguments and its
        /// return value is ignored.
        /// </summary>
        Func<object> mouse_enter_Callback;
        Func<object> mouse_leave_Callback;
        Func<object> checked_Callback;

        private Image bg = new Image();        
        public TextBlock lblName = new TextBlock();

        /// <summary>
        /// Position of this entry in its owning list and zone; -1 until the constructor copies the
        /// arguments in. iListIndex is what the mouse handlers publish to MainData and what
        /// PartName's Tag carries as text.
        /// </summary>
        public int iListIndex = -1 , iZoneIndex = -1;
        /// <summary>
        /// Only read on Loaded: when true, an unchecked entry starts with a grey label (90, 90, 90)
        /// instead of white; a later hover or leave resets it to white.
        /// </summary>
        public bool bSelectAll;

        public UserControl_DeviceBTN(int zone_index, int list_index, string name, bool check = false)
        {
            InitializeComponent();
            
            // The background is added first so the label added after it draws on top; the label is
            // offset 80 right and 20 down inside the background's area.
            bg.Width = 375;
            bg.Height = 65;
            bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_default.png"));
            main_canvas.Children.Add(bg);
            Canvas.SetLeft(bg, 0);
            Canvas.SetTop(bg, 0);

            lblName.Width = 375;
            lblName.Height = 52;
            lblName.Text = name;
            lblName.FontFamily = new FontFamily("Arial");
            lblName.FontSize = 24;
            lblName.Foreground = Brushes.White;
            lblName.TextWrapping = TextWrapping.Wrap;
            lblName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            lblName.LineHeight = 19;
            main_canvas.Children.Add(lblName);
            Canvas.SetLeft(lblName, 80);
            Canvas.SetTop(lblName, 20);

            iZoneIndex = zone_index;
            iListIndex = list_index;
            // The toggle holds the logical checked state, and the image and label only reflect it,
            // so every style method reads IsChecked rather than keeping its own flag.
            this.PartName.Content = name;
            this.PartName.IsChecked = check;
            this.PartName.Tag = iListIndex.ToString();
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Needed because the constructor always paints the default image and white label, even
            // when check is true.
            if (this.PartName.IsChecked.Value)
            {
                this.bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_down.png"));
                this.lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_default.png"));

                if (bSelectAll)
                {
                    this.lblName.Foreground = new SolidColorBrush(Color.FromRgb(90, 90, 90));

                }
                else
                {
                    this.lblName.Foreground = Brushes.White;

                }              
            }
        }

        private void UserControl_MouseEnter_1(object sender, MouseEventArgs e)
        {
            SetMouseEnterStyle();

            // Written before the callback runs so the shared value already names this entry while
            // the callback executes.
            MainData.iEnterCallBackIndex = iListIndex;
            // An unset callback, or one that throws, ends in the empty catch, so the restyle above
            // still stands.
            try
            {
                MouseEnterCallback();
            }
            catch
            {

            }
        }

        private void UserControl_MouseLeave_1(object sender, MouseEventArgs e)
        {            
            SetMouseLeaveStyle();

            MainData.iLeaveCallBackIndex = iListIndex;
            try
            {
                MouseLeaveCallback();
            }
            catch
            {

            }
        }

        public void UserControl_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            SetCheckedStyle();

            MainData.iCheckedCallBackIndex = iListIndex;
            try
            {
                CheckedCallback();
            }
            catch
            {

            }
        }

        public void SetMouseEnterStyle()
        {
            bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_over.png"));
            lblName.Foreground = PartName.IsChecked.Value ? new SolidColorBrush(Color.FromRgb(237, 28, 36)) : Brushes.White;
        }

        public void SetMouseLeaveStyle()
        {
            if (this.PartName.IsChecked.Value)
            {
                this.bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_down.png"));
                this.lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_default.png"));
                this.lblName.Foreground = Brushes.White;
            }            
        }

        public void SetCheckedStyle()
        {
            // Only ever checks: clicking an already checked entry leaves it checked, and nothing
            // here unchecks it.
            this.PartName.IsChecked = true;

            bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_down.png"));
            lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
        }

        public Func<object> MouseEnterCallback
        {
            get { return mouse_enter_Callback; }
            set { mouse_enter_Callback = value; }
        }

        public Func<object> MouseLeaveCallback
        {
            get { return mouse_leave_Callback; }
            set { mouse_leave_Callback = value; }
        }

        public Func<object> CheckedCallback
        {
            get { return checked_Callback; }
            set { checked_Callback = value; }
        }

        /// <summary>
        /// Repaints as checked or unchecked without touching PartName.IsChecked, so this look lasts
        /// only until the next mouse leave, which repaints from IsChecked.
        /// </summary>
        public void SetState(bool state)
        {
            if (state)
            {
                bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_down.png"));
                lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_default.png"));
                lblName.Foreground = Brushes.White;
            }
            
        }
    }
}
