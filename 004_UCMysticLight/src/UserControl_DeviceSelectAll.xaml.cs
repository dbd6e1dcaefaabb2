/*
 * Renders a select-all entry with the same 375 by 65 background and label layout as the device
 * entries, driven by the SelectAll toggle instead of PartName. It raises no callbacks and writes
 * nothing shared; its handlers only restyle, and a click flips the toggle both ways rather than
 * only checking it. The toggle is the source of truth that load and mouse leave repaint from.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace UC_Mystic_Light
{
    /// <summary>
    /// UserControl_DeviceSelectAll.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl_DeviceSelectAll : UserControl
    {
        private Image bg = new Image();
        public TextBlock lblName = new TextBlock();

        public UserControl_DeviceSelectAll(string name, bool check = false)
        {
            InitializeComponent();

            #region 創建name
            // Background first so the label added after it draws over it; the label sits 80 right
            // and 20 down.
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
            #endregion

            this.SelectAll.Content = name;
            this.SelectAll.IsChecked = check;
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Needed because the constructor paints the unchecked look even when check is true.
            if(this.SelectAll.IsChecked.Value)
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

        private void UserControl_MouseEnter_1(object sender, MouseEventArgs e)
        {            
            SetMouseEnterStyle();         
        }

        private void UserControl_MouseLeave_1(object sender, MouseEventArgs e)
        {
            SetMouseLeaveStyle();
        }

        public void UserControl_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            SetCheckedStyle();
        }

        public void SetMouseEnterStyle()
        {
            bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_over.png"));
            // Hover always shows the over image; only the label colour keeps showing the checked
            // state.
            lblName.Foreground = SelectAll.IsChecked.Value ? new SolidColorBrush(Color.FromRgb(237, 28, 36)) : Brushes.White;
        }

        public void SetMouseLeaveStyle()
        {
            if (this.SelectAll.IsChecked.Value)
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
            // Flips the nullable toggle; a null value stays null and then falls to the white
            // branch below.
            this.SelectAll.IsChecked = !this.SelectAll.IsChecked;

            // Keeps the over image rather than the down image because the pointer is still on the
            // control; the next leave picks down or default from the new state. For example,
            // unchecked then clicked gives the over image with a red label, then the down image on
            // leave.
            bg.Source = new BitmapImage(new Uri("pack://application:,,,/UC_Ambient_Link;Component/Images/MiddleZone/ledname_over.png"));

            if (this.SelectAll.IsChecked == true)
            {
                lblName.Foreground = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
             
                lblName.Foreground = Brushes.White;
                
            }
        }

        /// <summary>
        /// Repaints only; SelectAll.IsChecked is left as it is, so the next leave or click works
        /// from the toggle and may undo this look.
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
