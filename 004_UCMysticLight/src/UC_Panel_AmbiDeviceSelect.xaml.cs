/*
 * Lets the user pick one Philips Hue or Nanoleaf device from those a local service on port 1462
 * discovers, and tells that service which one to use. RefreshDevice asks the service to start
 * discovery. A background task then polls the matching info endpoint once a second for up to 30
 * rounds and hands each reply to the UI thread, which adds or moves rows and pre-checks one
 * connected device. The bCancel flag is shared by that task and the Back and Apply handlers, which
 * set it to end polling. Delete and Apply send a row's stored index back to the service, so
 * deleting renumbers the remaining rows to keep those indexes matching the service's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using API_PhilipsHue;
using API_Nanoleaf;

namespace UC_Mystic_Light
{
    /// <summary>
    /// UC_Panel_AmbiDeviceSelect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_Panel_AmbiDeviceSelect : UserControl
    {
        /// <summary>
        /// Cleared by RefreshDevice before a run and set by Back and Apply. The polling task reads
        /// it at the top of each round and in the loop condition, so polling ends within one round
        /// of being set.
        /// </summary>
        private bool bCancel = false;

        /// <summary>
        /// 1 means Philips Hue and 2 means Nanoleaf. It is kept so the delete and apply handlers
        /// know which remove or select command to post.
        /// </summary>
        private int DeviceType;

        /// <summary>
        /// Written only by Apply, from the checked row's displayed text. Apply empties both names
        /// before setting the one for the current DeviceType, so choosing a Hue device also clears
        /// the Nanoleaf name and vice versa.
        /// </summary>
        public string Hue_Device_Name = "";
        public string Nanoleaf_Device_Name = "";

        public UC_Panel_AmbiDeviceSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts a discovery run and returns at once, because the polling runs on a Task. For a
        /// type other than 1 or 2, the start command is still posted and the list, progress and
        /// Apply button are reset, but no polling starts.
        /// </summary>
        public void RefreshDevice(int type)
        {
            // These locals are captured by the task's lambdas, so they live for the whole run.
            // selected_index stays -1 until a connected device has been pre-checked, which makes
            // that pre-check happen at most once per run.
            int count = 0;
            int selected_index = -1;
            string request = "";

            DeviceType = type;
            // The type goes out as a bare number in a small JSON body; for example, type 2 gives
            // {"isstart_discover":2}.
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"isstart_discover\":" + DeviceType.ToString() + "}");

            Progress_Discover.Value = 0;

            bCancel = false;
            // Apply stays disabled until this run adds its first row, so it cannot be pressed on
            // an empty list.
            Button_Apply.IsEnabled = false;
            // Clearing drops the rows of any earlier run, so the id check below only matches
            // devices seen in this run.
            Cv_Info_Conn_List.Children.Clear();
            switch (type)
            {
                case 1:
                    lblMessage.Content = "Discover Philips Hue";
                    // Each round increments the counter and shows it, waits one second, then
                    // fetches the current Hue list. A full run of 30 rounds therefore takes about
                    // 30 seconds, with the bar stepping from 1 to 30.
                    Task.Factory.StartNew(() =>
                    {
                        do
                        {
                            if (bCancel) break;
                            count++;
                            // WPF elements may only be changed on the dispatcher thread, so every
                            // UI change from this task is queued with BeginInvoke rather than made
                            // directly.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                Progress_Discover.Value = count;
                            }));

                            Thread.Sleep(1000);
                            request = WebClient.WebRequestGet("http://localhost:1462/sdk/command/hueinfos", 200);

                            Dictionary<string, HueInfo> infos = new Dictionary<string, HueInfo>();

                            // An empty reply skips the round. A reply that fails to deserialize is
                            // swallowed and leaves infos empty, so that round changes nothing
                            // either.
                            if (request != "")
                            {
                                try
                                {
                                    infos = MainData.main_window.JavaScriptDeserialize<Dictionary<string, HueInfo>>(request);
                                }
                                catch { }

                                if (infos.Count > 0)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        // Entries are walked in dictionary order, and i is both a
                                        // new row's stored index and its slot. A device already
                                        // shown keeps its row and stored index but moves to slot
                                        // i; for example, i = 2 puts it 100 units down. Rows whose
                                        // id is missing from a later reply stay where they are.
                                        for (int i = 0; i < infos.Count; i++)
                                        {
                                            bool bCheck = false;
                                            foreach (UserControl_AmbiDevice item in Cv_Info_Conn_List.Children)
                                                if (item.Id == infos.ElementAt(i).Value.id) bCheck = true;
                                            if (bCheck == false)
                                            {
                                                UserControl_AmbiDevice device = new UserControl_AmbiDevice(i, infos.ElementAt(i).Value.id, 50, "DeviceGroup");
                                                device.tk_Conn.Text = infos.ElementAt(i).Value.instance;
                                                device.btn_delete.Visibility = infos.ElementAt(i).Value.save ? Visibility.Visible : Visibility.Hidden;
                                                device.btn_delete.Click += new RoutedEventHandler(btn_delete_Click);
                                                Cv_Info_Conn_List.Children.Add(device);
                                                Button_Apply.IsEnabled = true;
                                            }
                                            else Cv_Info_Conn_List.Children.OfType<UserControl_AmbiDevice>().First(d => d.Id == infos.ElementAt(i).Value.id).Margin = new Thickness(0, i * 50, 0, 0);
                                        }

                                        // Only the first entry reporting an active connection gets
                                        // checked. Once selected_index is set, later rounds never
                                        // touch the check again, so a choice the user makes
                                        // meanwhile is kept.
                                        if (selected_index < 0)
                                        {
                                            for (int i = 0; i < infos.Count; i++)
                                            {
                                                if (infos.ElementAt(i).Value.connection)
                                                {
                                                    Cv_Info_Conn_List.Children.OfType<UserControl_AmbiDevice>().First(d => d.Id == infos.ElementAt(i).Value.id).bt_Conn_Item.IsChecked = true;
                                                    selected_index = i;
                                                    break;
                                                }
                                            }
                                        }

                                        // One extra 50-unit slot is reserved below the rows; for
                                        // example, 3 devices give a height of 200.
                                        Cv_Info_Conn_List.Height = 50 * (infos.Count + 1);
                                    }));
                                }
                            }
                        } while (count < 30 && !bCancel);
                        // This runs after the last round or after a cancel, so a cancelled run
                        // also leaves the bar at 30.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Progress_Discover.Value = 30;
                        }));
                    });
                    break;
                // Mirrors the Hue branch step for step, differing only in the endpoint polled and
                // in deserializing NanoleafInfo.
                case 2:
                    lblMessage.Content = "Discover Nanoleaf";
                    Task.Factory.StartNew(() =>
                    {
                        do
                        {
                            if (bCancel) break;
                            count++;
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                Progress_Discover.Value = count;
                            }));
                            Thread.Sleep(1000);
                            request = WebClient.WebRequestGet("http://localhost:1462/sdk/command/nanoleafinfos", 200);

                            Dictionary<string, NanoleafInfo> infos = new Dictionary<string, NanoleafInfo>();

                            if (request != "")
                            {
                                try
                                {
                                    infos = MainData.main_window.JavaScriptDeserialize<Dictionary<string, NanoleafInfo>>(request);
                                }
                                catch { }

                                if (infos.Count > 0)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        for (int i = 0; i < infos.Count; i++)
                                        {
                                            bool bCheck = false;
                                            foreach (UserControl_AmbiDevice item in Cv_Info_Conn_List.Children)
                                                if (item.Id == infos.ElementAt(i).Value.id) bCheck = true;
                                            if (bCheck == false)
                                            {
                                                UserControl_AmbiDevice device = new UserControl_AmbiDevice(i, infos.ElementAt(i).Value.id, 50, "DeviceGroup");
                                                device.tk_Conn.Text = infos.ElementAt(i).Value.instance;
                                                device.btn_delete.Visibility = infos.ElementAt(i).Value.save ? Visibility.Visible : Visibility.Hidden;
                                                device.btn_delete.Click += new RoutedEventHandler(btn_delete_Click);
                                                Cv_Info_Conn_List.Children.Add(device);
                                                Button_Apply.IsEnabled = true;
                                            }
                                            else Cv_Info_Conn_List.Children.OfType<UserControl_AmbiDevice>().First(d => d.Id == infos.ElementAt(i).Value.id).Margin = new Thickness(0, i * 50, 0, 0);
                                        }

                                        if (selected_index < 0)
                                        {
                                            for (int i = 0; i < infos.Count; i++)
                                            {
                                                if (infos.ElementAt(i).Value.connection)
                                                {
                                                    Cv_Info_Conn_List.Children.OfType<UserControl_AmbiDevice>().First(d => d.Id == infos.ElementAt(i).Value.id).bt_Conn_Item.IsChecked = true;
                                                    selected_index = i;
                                                    break;
                                                }
                                            }
                                        }

                                        Cv_Info_Conn_List.Height = 50 * (infos.Count + 1);
                                    }));
                                }
                            }
                        } while (count < 30 && !bCancel);
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Progress_Discover.Value = 30;
                        }));
                    });
                    break;
            }
        }

        /// <summary>
        /// Asks the service to remove a device and drops its row. The button is only visible on
        /// rows whose entry reported save.
        /// </summary>
        private void btn_delete_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // The row is found by the delete button that was clicked.
            UserControl_AmbiDevice device = Cv_Info_Conn_List.Children.OfType<UserControl_AmbiDevice>().First(d => d.btn_delete == button);
            // This is the row's stored service index, not its position in Children, and it is what
            // the remove command carries.
            int index = device.index;
            switch (DeviceType)
            {
                case 1:
                    WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"ihue_remove\":" + index.ToString() + "}");
                    break;
                case 2:
                    WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_remove\":" + index.ToString() + "}");
                    break;
            }

            // Children is searched by Id, and the first match is removed.
            for (int i = 0; i < Cv_Info_Conn_List.Children.Count; i++)
            {
                if ((Cv_Info_Conn_List.Children[i] as UserControl_AmbiDevice).Id == device.Id)
                {
                    Cv_Info_Conn_List.Children.RemoveAt(i);
                    break;
                }
            }

            // The service's list closes up behind the removed entry, so later rows move up one.
            foreach (UserControl_AmbiDevice item in Cv_Info_Conn_List.Children)
                if (item.index > index) item.index--;

            // Rows are re-slotted by their order in Children. For example, deleting the middle of
            // three rows with indexes 0, 1 and 2 leaves indexes 0 and 1 at offsets 0 and 50, with
            // a height of 150.
            for (int i = 0; i < Cv_Info_Conn_List.Children.Count; i++)
                (Cv_Info_Conn_List.Children[i] as UserControl_AmbiDevice).Margin = new Thickness(0, i * 50, 0, 0);
            Cv_Info_Conn_List.Height = 50 * (Cv_Info_Conn_List.Children.Count + 1);
        }

        /// <summary>
        /// Closes without posting a selection, so both names keep their earlier values, and the
        /// flag ends polling after the current round.
        /// </summary>
        private void Button_Back_Click(object sender, RoutedEventArgs e)
        {
            bCancel = true;
            MainData.main_window.Canvas_DeviceSelect_Panel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Stops polling, sends the checked row's index as the selected device, starts the matching
        /// connect step on the main window's panel, and closes the panel.
        /// </summary>
        private void Button_Apply_Click(object sender, RoutedEventArgs e)
        {
            bCancel = true;
            int selected_index = -1;
            UserControl_AmbiDevice selected_device = null;
            // The loop does not stop at the first checked row, so if several rows are checked, the
            // last one in Children wins.
            for (int i = 0; i < Cv_Info_Conn_List.Children.Count; i++)
                if ((Cv_Info_Conn_List.Children[i] as UserControl_AmbiDevice).bt_Conn_Item.IsChecked == true)
                {
                    selected_index = (Cv_Info_Conn_List.Children[i] as UserControl_AmbiDevice).index;
                    selected_device = Cv_Info_Conn_List.Children[i] as UserControl_AmbiDevice;
                }
            Hue_Device_Name = "";
            Nanoleaf_Device_Name = "";
            // With nothing checked, both names stay empty and no select command is sent, but the
            // panel still closes.
            if (selected_index > -1)
            {
                switch (DeviceType)
                {
                    case 1:
                        // The stored row index is the index sent to the service; the name comes
                        // from the checked row.
                        Hue_Device_Name = selected_device.tk_Conn.Text;
                        WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"ihue_select\":" + selected_index.ToString() + "}");
                        // HueConnect is called only after the select command has been posted.
                        MainData.main_window.Panel_AmbiConnect.HueConnect();
                        break;
                    case 2:
                        Nanoleaf_Device_Name = selected_device.tk_Conn.Text;
                        WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_select\":" + selected_index.ToString() + "}");
                        MainData.main_window.Panel_AmbiConnect.NanoConnect();
                        break;
                }
            }

            MainData.main_window.Canvas_DeviceSelect_Panel.Visibility = Visibility.Hidden;
        }
    }
}
