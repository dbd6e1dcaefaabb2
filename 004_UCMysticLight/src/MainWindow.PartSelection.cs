/*
 * Runs the window's selection logic: game-event style and profile-colour picks, the ambient and
 * sound mode switches that post JSON commands to a local HTTP endpoint, filling the device and
 * style panels when a part's stack button is chosen, and editing and renaming saved profiles. The
 * flags IsStyleEvent, IsPartEvent, IsBtnChangeCombo and IsTextChangeEvent are held around code
 * that sets IsChecked, SelectedIndex or Text, because those setters raise the same handlers again.
 * The main path is SetSyncState, which fills tempList and DeviceButtonArray and then checks a
 * device button. That raises PartName_Checked, which calls SetStyleZone to build the style buttons
 * for the chosen part. Devices are paged ten to a page and styles seven to a page, with ceiling
 * division for the page counts.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MLModule;
using System.Windows.Threading;
using System.Net.NetworkInformation;

namespace UC_Mystic_Light
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : UserControl
    {
        /// <summary>
        /// Handles a game-event style pick. It unchecks every style button, takes the style index
        /// from the sender's Tag and rebuilds ProfileColorZone with three profile-colour buttons
        /// for the current application token. It then checks the button that the event's
        /// vfx_infos.current_profile points to.
        /// </summary>
        private void GameEventStyleName_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsStyleEvent is false while this block runs, so the IsChecked changes below re-enter
            // this handler and ProfileColorStyleName_Checked without doing work.
            if (IsStyleEvent)
            {
                IsStyleEvent = false;

                // StyleButtonArray has null slots for positions past the last style on the page,
                // hence the null test.
                for (int i = 0; i < StyleButtonArray.Length; i++)
                {
                    if (StyleButtonArray[i] != null)
                    {
                        StyleButtonArray[i].StyleName.IsChecked = false;
                        StyleButtonArray[i].SetState(false);
                    }
                }

                CheckBox CurrentCheck = sender as CheckBox;
                CurrentCheck.IsChecked = true;
                // The Tag holds the style's position in the events collection of the current
                // token.
                CurrentStyleIndex = Convert.ToInt32(CurrentCheck.Tag);

                // The zone is cleared first so it holds exactly the three buttons added below. The
                // statement after this block indexes into it by profile number.
                ProfileColorZone.Children.Clear();

                // The last constructor argument is the profile number, 0 to 2. It equals the
                // button's position in ProfileColorZone.Children, which the statement after this
                // block relies on.
                UserControl_ProfileColorBTN btn1 = new UserControl_ProfileColorBTN(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].application_token, "Default", CurrentStyleIndex, 0);
                btn1.Width = 455;
                btn1.Height = 120;
                btn1.StyleName.Checked += ProfileColorStyleName_Checked;
                ProfileColorZone.Children.Add(btn1);

                btn1 = new UserControl_ProfileColorBTN(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].application_token, "Color 1", CurrentStyleIndex, 1);
                btn1.Width = 455;
                btn1.Height = 120;
                btn1.StyleName.Checked += ProfileColorStyleName_Checked;
                ProfileColorZone.Children.Add(btn1);

                    btn1 = new UserControl_ProfileColorBTN(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].application_token, "Color 2", CurrentStyleIndex, 2);
                    btn1.Width = 455;
                    btn1.Height = 120;
                    btn1.StyleName.Checked += ProfileColorStyleName_Checked;
                    ProfileColorZone.Children.Add(btn1);

                // The flag is restored before the stored profile button is checked. If that check
                // changes the box's state, ProfileColorStyleName_Checked runs in full and applies
                // the style. current_profile must be 0, 1 or 2, or the index is out of range.
                IsStyleEvent = true;
            }

            (ProfileColorZone.Children[MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(CurrentStyleIndex).Value.vfx_infos.current_profile] as UserControl_ProfileColorBTN).StyleName.IsChecked = true;

        }

        /// <summary>
        /// Handles a profile-colour pick. The sender's Tag is "styleIndex,profileIndex". For
        /// example, "3,1" sets CurrentStyleIndex to 3 and calls SetStyle with the event name of the
        /// fourth entry in events and profile 1.
        /// </summary>
        private void ProfileColorStyleName_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (IsStyleEvent)
            {
                IsStyleEvent = false;

                // Every child is cast to UserControl_ProfileColorBTN, so the zone must hold only
                // those buttons, as GameEventStyleName_Checked builds it.
                for (int i = 0; i < ProfileColorZone.Children.Count; i++)
                {
                    (ProfileColorZone.Children[i] as UserControl_ProfileColorBTN).StyleName.IsChecked = false;
                    (ProfileColorZone.Children[i] as UserControl_ProfileColorBTN).SetState(false);
                }

                CheckBox CurrentCheck = sender as CheckBox;
                CurrentCheck.IsChecked = true;

                string[] tags = CurrentCheck.Tag.ToString().Split(',');
                CurrentStyleIndex = Convert.ToInt32(tags[0]);

                // The event name and profile number go to Panel_GameModeSync, which uses the same
                // iCurrentToken as the lookup here.
                Panel_GameModeSync.SetStyle(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(Convert.ToInt32(tags[0])).Value.eventname, Convert.ToInt32(tags[1]));

                IsStyleEvent = true;
            }

        }

        /// <summary>
        /// Turns the ambient mode on. Commands are sent only after bInited, so setting the box
        /// during startup does not post anything. The panel update below runs either way.
        /// </summary>
        private void CheckBox_AmbiModeSwitch_Checked(object sender, RoutedEventArgs e)
        {

            if (bInited)
            {
                // The switch is locked and released 200 ms later on a worker task, which limits
                // how fast it can be toggled.
                CheckBox_AmbiModeSwitch.IsEnabled = false;

                Slider_Brightness.IsEnabled = true;

                // Only mode 1 posts imode_select 1 here. Other modes are shown through the panel's
                // radio buttons below.
                if (iCurrentAmbiMode == 1)
                {
                    WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"imode_select\":1}");
                }

                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(200);

                    // The re-enable is marshalled to the UI thread, because the control cannot be
                    // touched from the worker task.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CheckBox_AmbiModeSwitch.IsEnabled = true;
                    }));

                });
            }

            if (Panel_AmbiMode != null)
            {
                // Modes from 2 up map to the panel's radio buttons from index 0. For example,
                // iCurrentAmbiMode 3 checks Children[1]. Modes below 2 select no button.
                if ((iCurrentAmbiMode - 2) >= 0)
                {
                    (Panel_AmbiMode.main.Children[iCurrentAmbiMode - 2] as RadioButton).IsChecked = true;
                }

                // rect is hidden while the switch is on and shown while it is off, as the
                // Unchecked handler does.
                Panel_AmbiMode.rect.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// Turns the ambient mode off. After init it disables the brightness slider and always
        /// posts imode_select 0, whatever the current mode.
        /// </summary>
        private void CheckBox_AmbiModeSwitch_Unchecked(object sender, RoutedEventArgs e)
        {

            if (bInited)
            {
                CheckBox_AmbiModeSwitch.IsEnabled = false;

                Slider_Brightness.IsEnabled = false;

                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"imode_select\":0}");

                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(200);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CheckBox_AmbiModeSwitch.IsEnabled = true;
                    }));

                });
            }

            if (Panel_AmbiMode != null)
            {
                // The panel is reset and its rect shown whether or not bInited is set.
                Panel_AmbiMode.ResetState();

                Panel_AmbiMode.rect.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Turns music mode on: updates the panel's sound state, then posts imode_music 1, with the
        /// same 200 ms lock on the switch as the ambient toggle.
        /// </summary>
        private void CheckBox_SoundModeSwitch_Checked(object sender, RoutedEventArgs e)
        {
            if (bInited)
            {
                CheckBox_SoundModeSwitch.IsEnabled = false;

                SetSoundOnOff(true);

                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"imode_music\":1}");

                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(200);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CheckBox_SoundModeSwitch.IsEnabled = true;
                    }));

                });
            }
        }

        /// <summary>
        /// Mirror of the Checked handler: turns the panel's sound state off and posts imode_music
        /// 0.
        /// </summary>
        private void CheckBox_SoundModeSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            if (bInited)
            {
                CheckBox_SoundModeSwitch.IsEnabled = false;

                SetSoundOnOff(false);

                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"imode_music\":0}");

                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(200);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CheckBox_SoundModeSwitch.IsEnabled = true;
                    }));

                });
            }
        }

        /// <summary>
        /// Forwards the sound state to the ambient panel. It does nothing while Panel_AmbiMode is
        /// null.
        /// </summary>
        public void SetSoundOnOff(bool bState)
        {

            if (Panel_AmbiMode != null)
            {
                Panel_AmbiMode.SetSoundPlayOnOff(bState);
            }

        }

        /// <summary>
        /// Selects a part's stack button and rebuilds the middle panel for it. tBtn.Tag is
        /// "kind|device|start|count": start and count pick a run of CLEDParser.List_PartItem. For
        /// example, "Style_Button_Fan|X|12|3" loads items 12, 13 and 14 into tempList.
        /// </summary>
        public void SetSyncState(ToggleButton tBtn)
        {
            // Choosing a single part clears the AllSync and Party selections.
            tBtn.IsChecked = true;
            AllSync.IsChecked = false;
            Party.IsChecked = false;
            bSelectParty = false;
            int index = 0;
            #region Set Left Panel
            // Unchecks the other stack buttons and restores the select-all box from the chosen
            // one's bSelectAll. It records that button's position in index for use below.
            // SyncCheck is disabled on every stack button, including the chosen one.
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonArray[i] != null)
                {
                    // Tag is an object, so != compares references. Only a stack button whose Tag
                    // is the same instance as tBtn's is treated as the chosen one.
                    if (StackButtonArray[i].stack_button.Tag != tBtn.Tag)
                    {
                        StackButtonArray[i].stack_button.IsChecked = false;
                    }
                    else
                    {
                        CheckBox_SelectAll.SelectAll.IsChecked = StackButtonArray[i].bSelectAll;
                        CheckBox_SelectAll.SetState(StackButtonArray[i].bSelectAll);
                        index = i;
                    }

                    StackButtonArray[i].SyncCheck.IsEnabled = false;
                }
            }
            #endregion

            #region Set Middle Panel
            string[] tags = tBtn.Tag.ToString().Split('|');
            int iStart = Convert.ToInt32(tags[2]);
            // CurrentPartStartIndex starts at the tag's start index and is moved forward below
            // when the first VGA entry is dropped.
            CurrentPartStartIndex = Convert.ToInt32(tags[2]);
            int iRange = Convert.ToInt32(tags[3]);
            CurrentPartTag = tBtn.Tag.ToString();
            // Picks the heading text by button kind. Listed device kinds use the ShowName of the
            // first part whose MainDevice equals tags[1], so such a part must exist or Find
            // returns null. SLI and MB use fixed or board-supplied names. Every other kind shows
            // tags[1] itself.
            switch (tags[0].ToString())
            {
                case "Style_Button_VGA":
                case "Style_Button_KeyBoard":
                case "Style_Button_Mouse":
                case "Style_Button_Earphone":
                case "Style_Button_Fan":
                case "Style_Button_Mousemat":
                case "Style_Button_EarphoneStand":
                case "Style_Button_Monitor":

                    ShowDeviceName.Content = CLEDParser.List_PartItem.Find(x => x.MainDevice == tags[1]).ShowName;
                    break;

                case "Style_Button_SLI":
                    ShowDeviceName.Content = "SLI";
                    break;
                case "Style_Button_MB":
                    ShowDeviceName.Content = MainData.mb_control.MB_Info.Market;
                    break;

                default:
                    // A DRAM button shows a fixed product name when a part string on MainData
                    // contains "MOD". Otherwise it falls back to the tag's device text.
                    if (tags[0].ToString() == "Style_Button_DRAM" && MainData.ApacerPart.IndexOf("MOD") > -1)
                    {
                        ShowDeviceName.Content = "ZADAK MOAB RGB DDR4";
                    }
                    else
                    {
                        ShowDeviceName.Content = tags[1].ToString();
                    }
                    break;
            }

            // An image failure is only logged, so the rest of the panel is still built.
            try
            {
                SetMiddleImage(tags[0].ToString(), tags[1].ToString());
            }
            catch (Exception e)
            {
                MainData.LogMessage.WriteErrLog("Sync State SetMiddleImage catch : " + e.Message);
            }
            // Select-all is shown only when the tag covers more than one part.
            if (iRange > 1)
            {
                CheckBox_SelectAll.Visibility = Visibility.Visible;
            }
            else
            {
                CheckBox_SelectAll.Visibility = Visibility.Collapsed;
            }

            // A new array is made on every selection. The loop below writes slots 0 to 9, so
            // DeviceButtonArraySize must cover every slot it fills.
            DeviceButtonArray = new UserControl_DeviceBTN[DeviceButtonArraySize];
            // end is exclusive. Start 12 and count 3 give j = 12, 13, 14, so start + count must
            // not pass the size of List_PartItem.
            int end = iStart + iRange;
            tempList.Clear();

            for (int j = iStart; j < end; j++)
            {
                tempList.Add(CLEDParser.List_PartItem[j]);
            }

            //移除VGA中與主板部分重複的button
            if (tags[0].ToString().IndexOf("VGA") > -1 && tempList.Count > 1)
            {
                // The first entry is dropped and CurrentPartStartIndex moved forward so it still
                // matches tempList[0]'s list position. For example, start 12 and count 3 leave
                // items 13 and 14, and the start index becomes 13. The Count > 1 test keeps at
                // least one entry.
                tempList.RemoveAt(0);
                CurrentPartStartIndex++;
            }


            #endregion

            #region Set Device Pages
            // Ceiling division by ten devices per page: 10 items give 1 page, 11 give 2, and 0
            // give 0.
            if (tempList.Count % 10 == 0)
            {
                TotalDevicePages = tempList.Count / 10;
            }
            else
            {
                TotalDevicePages = (tempList.Count / 10) + 1;
            }

            CurrentDevicePage = 0;

            ComboBox_DevicePages.Items.Clear();
            for (int i = 0; i < TotalDevicePages; i++)
            {
                // Each page label reads "n / total", padded with leading spaces.
                ComboBox_DevicePages.Items.Add("        " + (i + 1) + " / " + TotalDevicePages );
            }

            // IsBtnChangeCombo is true only while SelectedIndex is set here, so this can be told
            // apart from a user's page pick.
            IsBtnChangeCombo = true;
            ComboBox_DevicePages.SelectedIndex = CurrentDevicePage;
            IsBtnChangeCombo = false;
            if (TotalDevicePages > 1)
            {
                ShowDevicePageBtn(true);
            }
            else
            {
                ShowDevicePageBtn(false);
            }
            #endregion

            #region Show Devices
            // Only the first page is built: at most ten buttons, items 0 to 4 in DeviceZone1 and 5
            // to 9 in DeviceZone2. For example, seven parts give five buttons in zone 1 and two in
            // zone 2.
            DeviceZone1.Children.Clear();
            DeviceZone2.Children.Clear();

            UserControl_DeviceBTN tmpbtn;
            for (int i = 0; i < 10; i++)
            {
                if (i < tempList.Count)
                {
                    // The first argument is the column, 0 or 1. The part's list Index becomes the
                    // button's iListIndex, which PartName_Checked matches against the checkbox
                    // Tag.
                    tmpbtn = new UserControl_DeviceBTN((i < 5) ? 0 : 1, tempList[i].Index, tempList[i].ShowName, false);
                    tmpbtn.bSelectAll = false;
                    tmpbtn.Height = 65;
                    tmpbtn.PartName.Checked += PartName_Checked;
                    tmpbtn.MouseEnterCallback += DeviceMouseEnter;
                    tmpbtn.MouseLeaveCallback += DeviceMouseLeave;
                    tmpbtn.CheckedCallback += DeviceChecked;
                    tmpbtn.Margin = new Thickness(0, 0, 0, 0);

                    if (i < 5)
                    {
                        DeviceZone1.Children.Add(tmpbtn);
                    }
                    else
                    {
                        DeviceZone2.Children.Add(tmpbtn);
                    }

                    // The button goes into the same slot as its position in tempList, so
                    // DeviceButtonArray[0] is always the first part shown.
                    DeviceButtonArray[i] = tmpbtn;
                }
            }
            #endregion

            SetAnimationOn();
            // For a TECH5 part whose ItemType contains "SV", the second device button is checked
            // instead of the first. It is stored as the stack button's kept part, and select-all
            // is forced on. This branch needs at least two parts in tempList. The check raises
            // PartName_Checked, which builds the style zone.
            if (tempList[0].Chipest[0] == EnumChipest.TECH5 && tempList[0].ItemType.IndexOf("SV") > -1)
            {
                DeviceButtonArray[1].PartName.IsChecked = true;
                StackButtonArray[index].iKeepPartIndex = DeviceButtonArray[1].iListIndex;
                CheckBox_SelectAll.SelectAll.IsChecked = true;
                CheckBox_SelectAll.SetState(true);
            }
            else
            {
                // Checking the first device raises PartName_Checked. That fills the style zone and
                // colour palette for it. tempList must not be empty here.
                DeviceButtonArray[0].PartName.IsChecked = true;
            }
            
            // With select-all on, whether restored from the stack button or forced above, the
            // device buttons are unchecked and flagged bSelectAll. The style zone keeps what the
            // check above built.
            if (CheckBox_SelectAll.SelectAll.IsChecked == true)
            {
                for (int i = 0; i < DeviceButtonArray.Length; i++)
                {
                    if (DeviceButtonArray[i] != null)
                    {
                        DeviceButtonArray[i].PartName.IsChecked = false;
                        DeviceButtonArray[i].SetState(false);
                        DeviceButtonArray[i].bSelectAll = true;
                    }
                }
                ClearAllRect();
            }


            #region Set RGB Direction

            // Only "SV" parts have a stored direction. The registry value name is "LED DIRECTION"
            // followed by the first element of ExtendParameter1. A value of "7" selects right, and
            // any other value selects left.
            if (tempList[0].ItemType.IndexOf("SV") > -1)
            {
               if (MainData.GetRegKey("LED", "LED DIRECTION" + tempList[0].ExtendParameter1[0]) == "7")
               {
                    rdbRight.IsChecked = true;
               }
               else
               {
                    rdbLeft.IsChecked = true;
               }

            }
            #endregion

        }

        /// <summary>
        /// Handles a device pick. The sender's Tag is the part's index in CLEDParser.List_PartItem.
        /// The handler unchecks every device button and calls the matching button's left-button-up
        /// handler directly with null arguments. It then loads the part's styles, colour, flip side
        /// and animation.
        /// </summary>
        private void PartName_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsPartEvent is false during the work, so the IsChecked changes below do not re-enter
            // this handler or B926_PartName_Checked.
            if (IsPartEvent)
            {
                IsPartEvent = false;

                for (int i = 0; i < DeviceButtonArray.Length; i++)
                {
                    if (DeviceButtonArray[i] != null)
                    {
                        DeviceButtonArray[i].PartName.IsChecked = false;
                        DeviceButtonArray[i].SetState(false);

                        if (DeviceButtonArray[i].iListIndex == Convert.ToInt32((sender as CheckBox).Tag))
                        {
                            DeviceButtonArray[i].UserControl_MouseLeftButtonUp_1(null,null);
                        }

                    }
                }

                CheckBox CurrentCheck = sender as CheckBox;
                CurrentCheck.IsChecked = true;

                // SetStyleZone sets CurrentPartIndex to this tag, so the lines below read the part
                // that was just picked.
                SetStyleZone(Convert.ToInt32(CurrentCheck.Tag));

                // Parts in RGB mode move the palette focus to block 4.
                if(CLEDParser.List_PartItem[CurrentPartIndex].RGBMode)
                {
                    ColorPalette.ColorBlockFocus = 4;
                }
                // IsTextChangeEvent is true while the R, G and B boxes are filled from the stored
                // colour, so this can be told apart from user typing.
                IsTextChangeEvent = true;
                ColorPalette.Text_ColorR.Text = CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[0].ToString();
                ColorPalette.Text_ColorG.Text = CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[1].ToString();
                ColorPalette.Text_ColorB.Text = CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2].ToString();
                IsTextChangeEvent = false;
                if (tempList.Count > 0)
                {
                    // && binds tighter than ||, so this is (MEGA chipset and DRAM device) or one
                    // specific MainDevice string. These parts map their stored colour to a fixed
                    // grid cell, testing only whether each channel is exactly 255.
                    if (tempList[0].Chipest[0] == EnumChipest.MEGA && tempList[0].DeviceName[0] == EnumDeviceName.DRAM || tempList[0].MainDevice == "VID_0DB0&PID_0D50")
                    {
                        // Mapping by channels equal to 255: R, G and B give 6; R and G give 1; R
                        // and B give 5; R alone gives 0; G and B give 3; G alone gives 2; B alone
                        // gives 4; none gives 0. For example, (255, 0, 255) gives 5.
                        if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[0] == 255)
                        {
                            if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[1] == 255)
                            {
                                if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2] == 255)
                                {
                                    ColorPalette2.GridViewSelectIndex = 6;
                                }
                                else
                                {
                                    ColorPalette2.GridViewSelectIndex = 1;
                                }
                            }
                            else
                            {
                                if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2] == 255)
                                {
                                    ColorPalette2.GridViewSelectIndex = 5;
                                }
                                else
                                {
                                    ColorPalette2.GridViewSelectIndex = 0;
                                }
                            }
                        }
                        else
                        {
                            if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[1] == 255)
                            {
                                if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2] == 255)
                                {
                                    ColorPalette2.GridViewSelectIndex = 3;
                                }
                                else
                                {
                                    ColorPalette2.GridViewSelectIndex = 2;
                                }
                            }
                            else
                            {
                                if (CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2] == 255)
                                {
                                    ColorPalette2.GridViewSelectIndex = 4;
                                }
                                else
                                {
                                    ColorPalette2.GridViewSelectIndex = 0;
                                }
                            }
                        }
                    }
                }

                // Flip side and animation are set last, after CurrentPartIndex and the palette
                // reflect the new part.
                SetFlipSide(Convert.ToInt32(CurrentCheck.Tag));
                SetAnimation();
                IsPartEvent = true;
            }
        }

        /// <summary>
        /// Handles a pick among the four colour buttons in canB926MultiColors. Each button's Tag is
        /// "R,G,B". First, the colour of every box that is checked is saved into
        /// Array_B926MultiColorValue. Because Checked fires after the change, that includes the
        /// sender. Then only the sender is left checked and its colour goes into the palette.
        /// </summary>
        private void B926_PartName_Checked(object sender, System.Windows.RoutedEventArgs e)
        {

            if (IsPartEvent)
            {
                IsPartEvent = false;

                string[] tags;

                // The loop assumes canB926MultiColors has at least four children and that all of
                // them are UserControl_DeviceBTN.
                for (int i = 0; i < 4; i++)
                {
                    if (((canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked == true))
                    {
                          tags = (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.Tag.ToString().Split(',');
                          // Convert.ToByte requires each component to be 0 to 255. A value like
                          // "300" throws OverflowException.
                          Array_B926MultiColorValue[i][0] = Convert.ToByte(tags[0]);
                          Array_B926MultiColorValue[i][1] = Convert.ToByte(tags[1]);
                          Array_B926MultiColorValue[i][2] = Convert.ToByte(tags[2]);
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked = false;
                    (canB926MultiColors.Children[i] as UserControl_DeviceBTN).SetState(false);
                }

                CheckBox CurrentCheck = sender as CheckBox;
                CurrentCheck.IsChecked = true;

                // The palette text is filled without IsTextChangeEvent, unlike PartName_Checked.
                tags = CurrentCheck.Tag.ToString().Split(',');
                ColorPalette.Text_ColorR.Text = tags[0].ToString();
                ColorPalette.Text_ColorG.Text = tags[1].ToString();
                ColorPalette.Text_ColorB.Text = tags[2].ToString();

                IsPartEvent = true;
            }
        }

        /// <summary>
        /// Builds the style page for part index and records it as CurrentPartIndex. Styles are
        /// paged seven to a page, and the page shown is the one holding StyleSelectIndex. For
        /// example, StyleSelectIndex 9 gives page 1 with buttons for styles 7 to 13. It also sets
        /// up up to five speed and brightness level buttons.
        /// </summary>
        public void SetStyleZone(int index)
        {

            CurrentPartIndex = index;
            StyleZone.Children.Clear();
            // Ceiling division: 7 styles give 1 page, 8 give 2.
            if (CLEDParser.List_PartItem[index].Style.Count % 7 == 0)
            {
                TotalStylePages = CLEDParser.List_PartItem[index].Style.Count / 7;
            }
            else
            {
                TotalStylePages = (CLEDParser.List_PartItem[index].Style.Count / 7) + 1;
            }

            CurrentStylePage = CLEDParser.List_PartItem[index].StyleSelectIndex / 7;
            CurrentStyleIndex = CLEDParser.List_PartItem[index].StyleSelectIndex;

            ComboBox_StylePages.Items.Clear();
            for (int i = 0; i < TotalStylePages; i++)
            {
                ComboBox_StylePages.Items.Add("        "+ (i + 1) + " / " + TotalStylePages);
            }

            IsBtnChangeCombo = true;
            ComboBox_StylePages.SelectedIndex = CurrentStylePage;
            IsBtnChangeCombo = false;
            if (TotalStylePages > 1)
            {
                ShowStylePageBtn(true);
            }
            else
            {
                ShowStylePageBtn(false);
            }

            // Speed[0] and Brightness[0] are the number of levels the part supports. 0 hides the
            // label and disables every level button.
            if (CLEDParser.List_PartItem[index].Speed[0] == 0)
            {
                lblSpeed.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblSpeed.Visibility = Visibility.Visible;
            }
            if (CLEDParser.List_PartItem[index].Brightness[0] == 0)
            {
                lblBright.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblBright.Visibility = Visibility.Visible;
            }

            #region Set Speed & Bright Level
            // At most five levels are handled. Levels below the supported count are shown and the
            // rest collapsed. For example, Speed[0] = 3 shows levels 0 to 2.
            for (int i = 0; i < 5; i++)
            {
                if (CLEDParser.List_PartItem[index].Speed[0] == 0)
                {
                    listSpeedLevel[i].IsEnabled = false;
                }
                else
                {
                    listSpeedLevel[i].IsEnabled = true;
                }

                if (CLEDParser.List_PartItem[index].Brightness[0] == 0)
                {
                    listBrightLevel[i].IsEnabled = false;
                }
                else
                {
                    listBrightLevel[i].IsEnabled = true;
                }

                if (CLEDParser.List_PartItem[index].Speed[0] > i)
                {
                    listSpeedLevel[i].Visibility = Visibility.Visible;
                }
                else
                {
                    listSpeedLevel[i].Visibility = Visibility.Collapsed;
                }

                if (CLEDParser.List_PartItem[index].Brightness[0] > i)
                {
                    listBrightLevel[i].Visibility = Visibility.Visible;
                }
                else
                {
                    listBrightLevel[i].Visibility = Visibility.Collapsed;
                }

                // Every level is cleared before the stored state is applied in the next loop.
                listSpeedLevel[i].IsChecked = false;
                listBrightLevel[i].IsChecked = false;
            }
            #endregion

            #region Set Speed & Bright State
            // Index [1] is the number of levels lit. Levels below it are checked, and CurrentSpeed
            // and CurrentBright end at the last checked level. For example, Speed {3, 2} checks
            // levels 0 and 1 and sets CurrentSpeed to 1. A count of 0 leaves the current value
            // unchanged.
            for (int i = 0; i < 5; i++)
            {
                listSpeedLevel[i].IsChecked = (i < CLEDParser.List_PartItem[index].Speed[1]) ? true : false;
                listBrightLevel[i].IsChecked = (i < CLEDParser.List_PartItem[index].Brightness[1]) ? true : false;
                if (listSpeedLevel[i].IsChecked == true)
                {
                    CurrentSpeed = i;
                }
                if (listBrightLevel[i].IsChecked == true)
                {
                    CurrentBright = i;
                }
            }

            #endregion


            canMultiColors.Visibility = Visibility.Hidden;
            canB926MultiColors.Visibility = Visibility.Hidden;
            // k is the slot on the page, 0 to 6. It advances even past the last style, so trailing
            // slots stay null, and StyleButtonArraySize must be at least 7.
            StyleButtonArray = new UserControl_StyleBTN[StyleButtonArraySize];
            int iStart, iEnd;
            iStart = CurrentStylePage * 7;
            iEnd = CurrentStylePage * 7 + 7;
            int k = 0;
            UserControl_StyleBTN tmpBtn;
            for (int i = iStart; i < iEnd; i++)
            {
                if (i < CLEDParser.List_PartItem[index].Style.Count)
                {
                    tmpBtn = new UserControl_StyleBTN(CLEDParser.List_PartItem[index].Style[i].ToString(), i);
                    tmpBtn.Height = 150;
                    tmpBtn.Margin = new Thickness(0, 0, 0, 0);
                    // The Checked handler is attached before IsChecked is set below, so
                    // preselecting the stored style raises StyleName_Checked.
                    tmpBtn.StyleName.Checked += StyleName_Checked;
                    // Only part styles get the canvas MouseDown hook. SetZoneAllSync does not
                    // attach it.
                    tmpBtn.main_canvas.MouseDown += main_canvas_MouseDown;
                    if (i == CurrentStyleIndex)
                    {
                        tmpBtn.StyleName.IsChecked = true;
                    }
                    StyleZone.Children.Add(tmpBtn);
                    StyleButtonArray[k] = tmpBtn;

                }
                k++;
            }

        }

        /// <summary>
        /// Builds the style page for all-sync mode from listAllSyncStyles and
        /// CurrentAllSyncStyleIndex, using the same seven-per-page layout as SetStyleZone. It then
        /// restores the stored all-sync colour and hides the speed and brightness levels, the
        /// direction canvas and both multi-color canvases.
        /// </summary>
        public void SetZoneAllSync()
        {

            StyleZone.Children.Clear();
            if (listAllSyncStyles.Count % 7 == 0)
            {
                TotalStylePages = listAllSyncStyles.Count / 7;
            }
            else
            {
                TotalStylePages = (listAllSyncStyles.Count / 7) + 1;
            }

            // The page holding the stored style is shown. For example, index 15 gives page 2 with
            // styles 14 to 20.
            CurrentStylePage = CurrentAllSyncStyleIndex / 7;
            CurrentStyleIndex = CurrentAllSyncStyleIndex;

            ComboBox_StylePages.Items.Clear();
            for (int i = 0; i < TotalStylePages; i++)
            {
                ComboBox_StylePages.Items.Add("        " + (i + 1) + " / " + TotalStylePages);
            }

            IsBtnChangeCombo = true;
            ComboBox_StylePages.SelectedIndex = CurrentStylePage;
            IsBtnChangeCombo = false;
            if (TotalStylePages > 1)
            {
                ShowStylePageBtn(true);
            }
            else
            {
                ShowStylePageBtn(false);
            }


            StyleButtonArray = new UserControl_StyleBTN[StyleButtonArraySize];
            int iStart, iEnd;
            iStart = CurrentStylePage * 7;
            iEnd = CurrentStylePage * 7 + 7;
            int k = 0;
            UserControl_StyleBTN tmpBtn;
            for (int i = iStart; i < iEnd; i++)
            {
                if (i < listAllSyncStyles.Count)
                {
                    // The style text comes straight from the list, and i, its position in
                    // listAllSyncStyles, is the button's index.
                    tmpBtn = new UserControl_StyleBTN(listAllSyncStyles[i], i);
                    tmpBtn.Height = 150;
                    tmpBtn.Margin = new Thickness(0, 0, 0, 0);
                    tmpBtn.StyleName.Checked += StyleName_Checked;
                    if (i == CurrentStyleIndex)
                    {
                        tmpBtn.StyleName.IsChecked = true;
                    }
                    StyleZone.Children.Add(tmpBtn);
                    StyleButtonArray[k] = tmpBtn;

                }
                k++;
            }

            // The palette is set to the last all-sync colour rather than a part's stored RGBValue.
            ColorPalette.Text_ColorR.Text = CurrentAllSyncR.ToString();
            ColorPalette.Text_ColorG.Text = CurrentAllSyncG.ToString();
            ColorPalette.Text_ColorB.Text = CurrentAllSyncB.ToString();

            for (int i = 0; i < 5; i++)
            {
                listSpeedLevel[i].Visibility = Visibility.Collapsed;
                listBrightLevel[i].Visibility = Visibility.Collapsed;
            }

            lblSpeed.Visibility = Visibility.Hidden;
            lblBright.Visibility = Visibility.Hidden;

            canDire.Visibility = Visibility.Hidden;

            canMultiColors.Visibility = Visibility.Hidden;
            canB926MultiColors.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Edits the profile list. EditType 0 appends a new item named FileName and wires its
        /// buttons and name box. EditType 1 removes the item at index and rebuilds the panel. Any
        /// other EditType does nothing, and so does EditType 1 with index -1.
        /// </summary>
        public void ModifyProfileList(int EditType, string FileName, int index = -1)
        {
            switch (EditType)
            {
                case 0:
                    UserControl_ProfileItem groupBox = new UserControl_ProfileItem();
                    // The new item's index is the current count, which equals its position once it
                    // is added.
                    groupBox.SetIndex(listProfiles.Count);
                    groupBox.ProfileName.Text = FileName;

                    groupBox.Button_Save.Click += Button_Save_Click;
                    groupBox.Button_Load.Click += Button_Load_Click;
                    groupBox.Button_Delete.Click += Button_Delete_Click;
                    groupBox.ProfileName.KeyDown += ProfileName_KeyDown;
                    groupBox.ProfileName.GotFocus += ProfileName_GotFocus;
                    groupBox.ProfileName.LostFocus += ProfileName_LostFocus;
                    groupBox.ProfileName.TextChanged += ProfileName_TextChanged;

                    listProfiles.Add(groupBox);
                    StackPanel_Profile_Child.Children.Add(groupBox);
                    break;

                case 1:
                    if (index > -1)
                    {
                        // After removal, every item is renumbered with SetIndex(i), so each index
                        // again equals its position in listProfiles and StackPanel_Profile_Child.
                        listProfiles.RemoveAt(index);                        
                        StackPanel_Profile_Child.Children.Clear();
                        for (int i = 0; i < listProfiles.Count; i++)
                        {
                            listProfiles[i].SetIndex(i);
                            StackPanel_Profile_Child.Children.Add(listProfiles[i]);
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Removes the characters \ / : * ? &lt; &gt; | and " from the profile name, since the name
        /// becomes a .ML3 file name. For example, "a:b?" becomes "ab". Each change to Text raises
        /// this handler again, which stops once none of these characters remain.
        /// </summary>
        private void ProfileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.Text = tb.Text.Replace(@"\", @"");
            tb.Text = tb.Text.Replace(@"/", @"");
            tb.Text = tb.Text.Replace(@":", @"");
            tb.Text = tb.Text.Replace(@"*", @"");
            tb.Text = tb.Text.Replace(@"?", @"");
            tb.Text = tb.Text.Replace(@"<", @"");
            tb.Text = tb.Text.Replace(@">", @"");
            tb.Text = tb.Text.Replace(@"|", @"");
            tb.Text = tb.Text.Replace("\"", @"");
        }

        /// <summary>
        /// Remembers the name before editing, so LostFocus can restore it or rename the file from
        /// it.
        /// </summary>
        private void ProfileName_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tempCurrentProfileName = tb.Text;
        }

        /// <summary>
        /// Checks a renamed profile when the box loses focus. A name that is empty after removing
        /// spaces, or that equals another item's name, is rejected and the old name restored.
        /// Otherwise the old .ML3 file, if it exists, is moved to the new name.
        /// </summary>
        private void ProfileName_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            try
            {
                string pname = tb.Text.Replace(" ", "");
                if (string.IsNullOrEmpty(pname))
                {
                    MessageBox.Show(TryFindResource("StringSentenceFileIncor") as string);
                    tb.Text = tempCurrentProfileName;
                    return;
                }
                else
                {
                    // The box's Tag is taken as the item's position in listProfiles, which
                    // ModifyProfileList keeps in step when items are removed.
                    int iCurrentProfile = Convert.ToInt32(tb.Tag);
                    bool bSameExist = false;

                    for (int i = 0; i < listProfiles.Count; i++)
                    {
                        if (i != iCurrentProfile)
                        {
                            // Names are compared exactly, so "A" and "a " count as different. For
                            // example, renaming "B" to "A" while "A" exists brings "B" back.
                            if (listProfiles[i].ProfileName.Text == listProfiles[iCurrentProfile].ProfileName.Text)
                            {
                                bSameExist = true;
                                break;
                            }
                        }
                    }

                    if (bSameExist)
                    {
                        MessageBox.Show(TryFindResource("StringSentenceFileAlready") as string);
                        tb.Text = tempCurrentProfileName;
                    }
                    else
                    {
                        // Only an existing file is renamed. If there is none, the new name is just
                        // recorded.
                        if (File.Exists(MainData.DirPath + tempCurrentProfileName + ".ML3"))
                        {
                            File.Move(MainData.DirPath + tempCurrentProfileName + ".ML3", MainData.DirPath + tb.Text + ".ML3");
                        }

                        tempCurrentProfileName = tb.Text;
                    }
                }
            }
            catch
            {
                // Any exception, including an invalid Tag or a failing File.Move, shows the same
                // message and restores the previous name.
                MessageBox.Show(TryFindResource("StringSentenceFileIncor") as string);
                tb.Text = tempCurrentProfileName;
            }

        }
    }
}
