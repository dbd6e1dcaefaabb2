/*
 * One selectable row in a vertically stacked device list. The constructor places the row by its
 * index, stores its index and Id, and joins its toggle to a caller-supplied group. Clicking the
 * row checks the toggle, and the Checked and Unchecked handlers switch the label between red and
 * white.
 */
using System;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.Serialization.Json;
using System.Management; 
using Microsoft.Win32; 
using System.Data.SqlTypes;
using MLModule;
using System.Security.Policy;
using System.Drawing.Text;
using Microsoft.Win32.SafeHandles;
using System.Windows.Markup;

namespace UC_Mystic_Light
{
    /// <summary>
    /// UserControl_AmbiDevice.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl_AmbiDevice : UserControl
    {
        public UserControl_AmbiDevice(int _index, string _id, double _dHeight, string _GroupName = "")
        {
            InitializeComponent();
            index = _index;
            Id = _id;

            // Rows are stacked by top margin alone; index 2 with a height of 40 gives a top margin
            // of 80.
            this.Margin = new Thickness(
                                0,
                                index * _dHeight,
                                0,
                                0
                                );

            // Rows built with the same _GroupName share one group, so checking one unchecks the
            // others.
            this.bt_Conn_Item.GroupName = _GroupName;
            this.tk_Conn.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            // The delete button holds the row index as text so that a handler can tell which row
            // it belongs to.
            this.btn_delete.Tag = index.ToString();
        }

        private event EventHandler Send_bt_Conn_Item_Click_Handler;

        public int index = -1;
        public string Id = "";

        /// <summary>
        /// Clicking anywhere on the row canvas checks the toggle, which raises Checked and recolors
        /// the label.
        /// </summary>
        private void canvas_main_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            bt_Conn_Item.IsChecked = true;
        }

        private void bt_Conn_Item_Checked(object sender, RoutedEventArgs e)
        {
            // A checked row shows its label in red (222, 28, 36); Unchecked restores the white set
            // in the constructor.
            this.tk_Conn.Foreground = new SolidColorBrush(Color.FromRgb(222, 28, 36));
        }

        private void bt_Conn_Item_Unchecked(object sender, RoutedEventArgs e)
        {
            this.tk_Conn.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void bt_Conn_Item_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
