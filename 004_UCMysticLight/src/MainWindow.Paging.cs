/*
 * Runs the paged device and style pickers of the lighting window and keeps the colour palette in
 * step with the chosen style. The Back, Next, First and Final handlers move CurrentDevicePage or
 * CurrentStylePage, copy the move into the matching page combo box while IsBtnChangeCombo is
 * raised, and then rebuild the visible buttons through ChangeDeviceZone or ChangeStyleZone. Device
 * buttons come from tempList, ten per page in two columns of five. Style buttons come from the
 * current game-mode token's events, seven per page. Checking a style runs StyleName_Checked, which
 * uses ColorPaletteEnable to decide whether colours can be edited and then reapplies the support
 * checks and the animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using MLModule;
namespace UC_Mystic_Light
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : UserControl
    {
        /// <summary>
        /// Sets CheckBox_Flip from the name of the part at index. The switch is keyed on
        /// tempList[0].MainDevice, the first entry in the list, not on the part at index. Device
        /// strings missing from every case list leave the check box as it was.
        /// </summary>
        public void SetFlipSide(int index)
        {
            // Only parts whose ItemType contains "SV" are considered; for any other part the check
            // box is left alone.
            if (MLModule.CLEDParser.List_PartItem[index].ItemType.IndexOf("SV") > -1)
            {
                // Flip
                switch (tempList[0].MainDevice)
                {
                    // 2Sides 4Group
                    case "10DE1E0737151462":	// NB_14M_Before1_0
                    case "10DE1E0737161462":	// NB_14M_Before1_1
                    case "10DE1E8737261462":	// NB_14M_After1_0
                    case "10DE1E8737271462":	// NB_14M_After1_1
                                                //
                    case "10DE1F0737321462":	// NB_15M_Line1_0
                    case "10DE1F0737331462":	// NB_15M_Line1_1
                    case "10DE1F0237331462":	// NB_15M_Line2_1
                    case "10DE1F0837381462":	// NB_15M_Line1_2
                    case "10DE1F0837391462":	// NB_15M_Line2_2
                        // The box is checked exactly when ShowName lacks "Front". A name
                        // containing "Front" gives false, and any other name gives true.
                        CheckBox_Flip.IsChecked = MLModule.CLEDParser.List_PartItem[index].ShowName.IndexOf("Front") > -1 ? false : true;
                        break;

                    // 2Sides 1Group
                    case "10DE1B0636011462":	// 14M_Before_0
                    case "10DE1B0636021462":	// 14M_Before_1
                    case "10DE1B0636031462":	// 14M_Middle
                    case "10DE1B8033621462":	// B850_0
                    case "10DE1B8033631462":	// B850_1
                    case "10DE1B8033651462":	// B850_2
                    case "10DE1B8133061462":	// Z270M_Before_0
                    case "10DE1B8133021462":	// Z270M_Before_1
                    case "10DE1B8133041462":	// Z270M_Middle
                    case "10DE1C0332801462":	// 15mmm
                    case "10DE1C0332811462":	// 15M_0
                    case "10DE1C0332821462":	// 15M_1
                    case "10DE1C0232841462":	// 15B_0
                    case "10DE1C0232851462":	// 15B_1
                    case "10DE1C0232861462":	// 15B_2
                    case "10DE1B8033611462":	// B850_0
                    case "10DE1B80336A1462":	// B850_1
                    case "10DE1B8133031462":	// Z270M_Before_0
                    case "10DE1B8133051462":	// Z270M_Before_1
                    case "10DE1B81330C1462":	// Z270M_Middle_0
                    case "10DE1B81330D1462":	// Z270M_Middle_1
                    case "10DE1B82C3011462":	// Z370_0
                    case "10DE1B82C3021462":	// Z370_1
                    case "10DE1B82C3031462":	// Z370_2
                    case "10DE1B82330F1462":	// X470_0
                    case "10DE1B82C3001462":	// B460_0
                    case "10DE1B82C3051462":	// B460_1
                    case "10DE1B82C3061462":	// B460_2
                    case "10DE1C0632891462":	// 15M_0
                    case "10DE1C06328A1462":	// 15M_1
                    case "100267DF34171462MSV34113F0": // 16M_0
                    case "100267DF34171462MSV34113F1": // 16M_1
                    case "100267DF34171462MSV34113F2": // 16M_2
                    case "100267DF34161462MSV34113F3": // 16B_0
                    case "100267DF34161462MSV34113F4": // 16B_1
                    case "100267DF34161462MSV34113F5": // 16B_2
                    case "100267DF34191462MSV34130F0": // 16mmm_0
                    case "100267DF34191462MSV34130F1": // 16mmm_1
                    case "100267DF34191462MSV34130F2": // 16mmm_2
                    case "10DE1C8233501462":	// Z390_0 (old-peripheral)
                    case "10DE1C8233511462":	// Z390_1 (old-peripheral)
                    case "10DE1C8233521462":	// Z390_2 (old-peripheral)
                    case "10DE1C8133531462":	// B365_0 (old-peripheral)
                    case "10DE1C8133541462":	// B365_1 (old-peripheral)
                    case "10DE1C8133551462":	// B365_2 (old-peripheral)
                    case "10DE1B0636051462":    // X470_0 (old-peripheral)
                    case "100267DF341C1462":    // B550_0 (old-peripheral)
                    case "100267DF341D1462":    // B550_1 (old-peripheral)
                    case "10DE1B0636041462":    // X470_1 (old-peripheral)
                        CheckBox_Flip.IsChecked = MLModule.CLEDParser.List_PartItem[index].ShowName.IndexOf("Front") > -1 ? false : true;
                        break;

                    // 2Sides 2Group
                    case "10DE1C038C941462":        // Z390_0
                    case "10DE1C028C951462":        // Z390_1
                    case "10DE1C068C9A1462":        // Z390_2
                    case "10DE1C028C9B1462":        // B365_1
                    case "10DE1C038C9B1462":        // B365_0
                    case "10DE1C068C9B1462":        // B365_2
                    case "10DE1B8033691462":        // B85_0
                    case "10DE1B06360A1462":        // X470_1
                    case "10DE1B8133091462":        // Z270_Middle_1
                    case "10DE1B82C3041462":        // Z370_Middle_0
                        CheckBox_Flip.IsChecked = MLModule.CLEDParser.List_PartItem[index].ShowName.IndexOf("Front") > -1 ? false : true;
                        break;

                    // 2Sides Symmetrical 1Group
                    case "10DE1B0636601462":	// 14N
                    case "10DE1B0636611462":	// 14S
                    case "10DE1B0636621462":	// 14C
                    case "10DE1B0636641462":	// 14HD
                    case "10DE1B06120F10DE":	// X470
                        // This symmetrical group tests for "Side" instead of "Front", so a name
                        // containing "Side" leaves the box unchecked.
                        CheckBox_Flip.IsChecked = MLModule.CLEDParser.List_PartItem[index].ShowName.IndexOf("Side") > -1 ? false : true;
                        break;

                    // 2Sides 1Group
                    case "10DE1B06360B1462":
                    case "10DE1B06360C1462":
                    case "10DE1B06360D1462":
                        CheckBox_Flip.IsChecked = MLModule.CLEDParser.List_PartItem[index].ShowName.IndexOf("Front") > -1 ? false : true;
                        break;
                    // An unlisted main device falls through with no change to the flip state.
                    default:
                        break;
                }
            }
        }

        private void CheckBox_Flip_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void CheckBox_Flip_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Button_DeviceBack_Click(object sender, RoutedEventArgs e)
        {
            // Page 0 is the lower bound, so Back on the first page does nothing.
            if (CurrentDevicePage == 0)
                return;

            // In WPF, setting SelectedIndex raises the combo box's selection-changed event at
            // once. The flag is true only for the index change and the rebuild, so handlers that
            // read it can tell the change came from a button.
            IsBtnChangeCombo = true;
            CurrentDevicePage -= 1;
            ComboBox_DevicePages.SelectedIndex -= 1;
            ChangeDeviceZone();
            IsBtnChangeCombo = false;
        }

        private void Button_DeviceNext_Click(object sender, RoutedEventArgs e)
        {
            // Next stops at the last page. For example, with TotalDevicePages 3 and
            // CurrentDevicePage 2, the sum 2 + 1 = 3 is not below 3, so nothing moves.
            if ((CurrentDevicePage + 1) >= TotalDevicePages)
                return;

            IsBtnChangeCombo = true;
            CurrentDevicePage += 1;
            ComboBox_DevicePages.SelectedIndex += 1;
            ChangeDeviceZone();
            IsBtnChangeCombo = false;
        }

        private void Button_DeviceFirst_Click(object sender, RoutedEventArgs e)
        {
            IsBtnChangeCombo = true;
            CurrentDevicePage = 0;
            ComboBox_DevicePages.SelectedIndex = 0;
            ChangeDeviceZone();
            IsBtnChangeCombo = false;
        }

        private void Button_DeviceFinal_Click(object sender, RoutedEventArgs e)
        {
            IsBtnChangeCombo = true;
            // The page is set from TotalDevicePages but the combo index is set from its item
            // count. The two only agree when the combo holds one entry per page.
            CurrentDevicePage = TotalDevicePages - 1;
            ComboBox_DevicePages.SelectedIndex = (ComboBox_DevicePages.Items.Count - 1);
            ChangeDeviceZone();
            IsBtnChangeCombo = false;
        }

        public void ChangeDeviceZone()
        {
            // Both columns are emptied first, so each call fully replaces the buttons shown for
            // the previous page.
            DeviceZone1.Children.Clear();
            DeviceZone2.Children.Clear();

            // A page holds ten tempList entries, so page 2 covers indexes 20 to 29.
            int StartIndex = CurrentDevicePage * 10;

            int j = 0;
            for (int i = StartIndex; i < (CurrentDevicePage * 10) + 10; ++i)
            {
                // Past the end of tempList the loop skips the slot. On a last page with 24 items,
                // page 2 builds only 20 to 23 and j ends at 4.
                if (i >= tempList.Count)
                    continue;

                // i % 10 picks the column: 0 to 4 go to DeviceZone1 with first argument 0, and 5
                // to 9 go to DeviceZone2 with 1. For example, index 27 goes to the second column.
                UserControl_DeviceBTN sbtn = new UserControl_DeviceBTN((i % 10) < 5 ? 0 : 1, tempList[i].Index, tempList[i].ShowName, false);

                sbtn.Height = 65;
                sbtn.PartName.Checked += PartName_Checked;
                sbtn.MouseEnterCallback += DeviceMouseEnter;
                sbtn.MouseLeaveCallback += DeviceMouseLeave;
                sbtn.CheckedCallback += DeviceChecked;
                sbtn.Margin = new Thickness(0, 0, 0, 0);

                if ((i % 10) < 5)
                    DeviceZone1.Children.Add(sbtn);
                else
                    DeviceZone2.Children.Add(sbtn);

                // j counts buttons from 0 on this page, so DeviceButtonArray is filled from slot 0
                // to at most slot 9.
                DeviceButtonArray[j] = sbtn;

                // tempList index i matches part index CurrentPartStartIndex + i. For example, with
                // start 12 and current part 15, the button for i = 3 on page 0 is checked.
                if ((i) == (CurrentPartIndex - CurrentPartStartIndex))
                {
                    DeviceButtonArray[j].PartName.IsChecked = true;
                }

                ++j;
            }

        }

        public void ShowDevicePageBtn(bool state)
        {
            // Only Back, Next and the combo box are toggled; the First and Final buttons keep
            // their visibility. Hidden, unlike Collapsed, keeps the controls' layout space.
            if (state)
            {
                Button_DeviceBack.Visibility = System.Windows.Visibility.Visible;
                Button_DeviceNext.Visibility = System.Windows.Visibility.Visible;
                ComboBox_DevicePages.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Button_DeviceBack.Visibility = System.Windows.Visibility.Hidden;
                Button_DeviceNext.Visibility = System.Windows.Visibility.Hidden;
                ComboBox_DevicePages.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void Button_OLED_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Button_VGA_OLED_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_VGA_Persistence_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Closing the overlay restarts the animation and reapplies the rainbow path to every
        /// device index held in list_Rainbow before hiding Rect_OLED.
        /// </summary>
        public void OLED_Close()
        {
            SetAnimationOn();
            foreach (int a in list_Rainbow)
                SetDevicePathRainbow(a, true);
            Rect_OLED.Visibility = System.Windows.Visibility.Hidden;
        }

        private void StyleName_Checked(object sender, RoutedEventArgs e)
        {
            // IsStyleEvent guards against re-entry. It is lowered while this handler changes other
            // style check boxes and restored at the end, so those changes do not run this logic
            // again.
            if (this.IsStyleEvent)
            {
                this.IsStyleEvent = false;

                // Every style button is cleared first, giving single selection. Null slots are
                // skipped, because ChangeStyleZone leaves a slot empty for each device-type event.
                for (int i = 0; i < this.StyleButtonArray.Length; ++i)
                {
                    if (this.StyleButtonArray[i] != null)
                    {
                        this.StyleButtonArray[i].StyleName.IsChecked = false;
                        this.StyleButtonArray[i].SetState(false);
                    }
                }

                System.Windows.Controls.CheckBox sender2 = sender as System.Windows.Controls.CheckBox;
                sender2.IsChecked = true;
                // The sender's Tag holds the style index, which is then used both for StyleID
                // lookups and for listAllSyncStyles.
                this.CurrentStyleIndex = System.Convert.ToInt32(sender2.Tag);

                if (!this.AllSync.IsChecked.Value)
                {
                    // Outside all-sync mode, a part whose Filter_Device is 2 always has its
                    // palette disabled. With no current part (index below 0), the loop below never
                    // runs and the palette is enabled.
                    if (this.CurrentPartIndex >= 0 && MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].Filter_Device == 2)
                        this.ColorPaletteEnable(false);
                    else
                    {
                        bool colorPalette_Enable = true;
                        // The palette is disabled when the chosen style's StyleID appears in the
                        // part's Filter_Style list. The first match ends the search.
                        for (int i = 0; this.CurrentPartIndex >= 0 && i < MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].Filter_Style.Count; ++i)
                        {
                            if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].Filter_Style[i] == MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].StyleID[this.CurrentStyleIndex])
                            {
                                colorPalette_Enable = false;
                                break;
                            }
                        }

                        this.ColorPaletteEnable(colorPalette_Enable);
                    }

                    // Setting ColorBlockFocus to -1 clears any focused colour block, so no old
                    // block stays selected after a style change.
                    this.ColorPalette.ColorBlockFocus = -1;

                    // This branch runs only when GM50 sync is on and the current part's MainDevice
                    // equals the given VID/PID string. It reloads that style's profile data and
                    // then copies RGB, speed and brightness into the controls.
                    if (this.CurrentPartIndex >= 0 && this.IsSyncGm50 && MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].MainDevice == "VID_0DB0&PID_0D50")
                    {
                        Multimedia.GM50_UILoadDataFromProfile_LED2(this.CurrentStyleIndex);
                        // IsTextChangeEvent is raised only while the three RGB boxes are written,
                        // so text-change handling that reads it can tell these writes came from
                        // code.
                        this.IsTextChangeEvent = true;
                        this.ColorPalette.Text_ColorR.Text = MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[0].ToString();
                        this.ColorPalette.Text_ColorG.Text = MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[1].ToString();
                        this.ColorPalette.Text_ColorB.Text = MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[2].ToString();
                        this.IsTextChangeEvent = false;

                        // The grid index depends only on which of R, G and B equal 255. Traced:
                        // (255,255,255) gives 6, (255,255,x) gives 1, (255,x,255) gives 5,
                        // (x,255,255) gives 3, (x,255,x) gives 2, (x,x,255) gives 4, and both
                        // (255,x,x) and (x,x,x) give 0.
                        if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[0] == 255)
                        {
                            if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[1] == 255)
                            {
                                if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[2] == 255)
                                    this.ColorPalette2.GridViewSelectIndex = 6;
                                else
                                    this.ColorPalette2.GridViewSelectIndex = 1;
                            }
                            else
                            {
                                if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[2] == 255)
                                    this.ColorPalette2.GridViewSelectIndex = 5;
                                else
                                    this.ColorPalette2.GridViewSelectIndex = 0;
                            }
                        }
                        else
                        {
                            if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[1] == 255)
                            {
                                if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[2] == 255)
                                    this.ColorPalette2.GridViewSelectIndex = 3;
                                else
                                    this.ColorPalette2.GridViewSelectIndex = 2;
                            }
                            else
                            {
                                if (MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].RGBValue[2] == 255)
                                    this.ColorPalette2.GridViewSelectIndex = 4;
                                else
                                    this.ColorPalette2.GridViewSelectIndex = 0;
                            }
                        }

                        // Level boxes 0 to 4 are checked while their index is below Speed[1] or
                        // Brightness[1]. CurrentSpeed and CurrentBright end at the last checked
                        // index; for example, Speed[1] = 3 checks 0, 1 and 2 and leaves
                        // CurrentSpeed at 2. A value of 0 checks none and leaves the current value
                        // unchanged.
                        for (int i = 0; i < 5; ++i)
                        {
                            this.listSpeedLevel[i].IsChecked = (i < MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].Speed[1]);
                            this.listBrightLevel[i].IsChecked = (i < MLModule.CLEDParser.List_PartItem[this.CurrentPartIndex].Brightness[1]);

                            if (this.listSpeedLevel[i].IsChecked == true)
                                this.CurrentSpeed = i;

                            if (this.listBrightLevel[i].IsChecked == true)
                                this.CurrentBright = i;
                        }
                    }

                    // After a style change, these checks refresh which speed, brightness,
                    // direction, rainbow, multi-colour and cycle controls apply, and then the
                    // preview animation is restarted.
                    this.CheckSupportSpeedBright();
                    this.CheckSupportDirection();
                    this.CheckSupportRainbowSelect();
                    this.CheckSupportMultiColors();
                    this.CheckSupportB926MultiColors();
                    this.CheckSupportCycleNumber();
                    this.SetAnimation();
                }
                else
                {
                    // In all-sync mode the style is chosen by name from listAllSyncStyles. The
                    // five names listed disable the palette, and any other name enables it.
                    switch (this.listAllSyncStyles[this.CurrentStyleIndex])
                    {
                        case "Off":
                        case "ColorShift":
                        case "Rainbow":
                        case "Lapped":
                        case "Sequence":
                            this.ColorPaletteEnable(false);
                            break;

                        default:
                            this.ColorPaletteEnable(true);
                            break;
                    }

                    this.ColorPalette.ColorBlockFocus = -1;
                    // The chosen index is also kept as the all-sync style, separate from the
                    // per-part style path above.
                    this.CurrentAllSyncStyleIndex = this.CurrentStyleIndex;
                }

                this.IsStyleEvent = true;
            }
        }

        private void main_canvas_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the canvas restarts the animation, but only outside all-sync mode.
            if (!AllSync.IsChecked.Value)
                SetAnimation();
        }

        private void Button_StyleBack_Click(object sender, RoutedEventArgs e)
        {
            // The style pager follows the same pattern as the device pager: check the bounds,
            // raise IsBtnChangeCombo, move the page and the combo box, rebuild, then lower the
            // flag.
            if (CurrentStylePage == 0)
                return;

            IsBtnChangeCombo = true;
            CurrentStylePage -= 1;
            ComboBox_StylePages.SelectedIndex -= 1;
            ChangeStyleZone();
            IsBtnChangeCombo = false;
        }

        private void Button_StyleNext_Click(object sender, RoutedEventArgs e)
        {
            if ((CurrentStylePage + 1) >= TotalStylePages)
                return;

            IsBtnChangeCombo = true;
            CurrentStylePage += 1;
            ComboBox_StylePages.SelectedIndex += 1;
            ChangeStyleZone();
            IsBtnChangeCombo = false;
        }

        public void ChangeStyleZone()
        {
            StyleZone.Children.Clear();

            int TempList_Count = MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].event_count;
            for (int i = 0; i < MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].event_count; ++i)
            {
                KeyValuePair<string, LightEventEx> dictItem = MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(i);
                if (dictItem.Value.eventtype.device == true)
                    --TempList_Count;
            }

            // A new array is made on every rebuild, so buttons from the previous page are not kept
            // in StyleButtonArray.
            StyleButtonArray = new UserControl_StyleBTN[StyleButtonArraySize];

            // A style page holds seven events, so page 1 covers event positions 7 to 13 of the
            // current token's events.
            int StartIndex = CurrentStylePage * 7;

            int j = 0;
            for (int i = StartIndex; i < (CurrentStylePage * 7) + 7; ++i)
            {
                // Positions past event_count are skipped, so the last page may show fewer than
                // seven buttons.
                if (i >= MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].event_count)
                    continue;

                KeyValuePair<string, LightEventEx> dictItem = MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(i);
                // Device-type events get no button, but j still advances. Because of this, slot j
                // always equals i minus StartIndex, and the slot for a device event stays null.
                if (dictItem.Value.eventtype.device == true)
                {
                    ++j;
                    continue;
                }
                UserControl_StyleBTN sbtn = new UserControl_StyleBTN(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(i).Value.description, i);

                sbtn.Height = 150;
                sbtn.Margin = new Thickness(0, 0, 0, 0);
                sbtn.StyleName.Checked += GameEventStyleName_Checked;
                // The button whose event position equals CurrentStyleIndex starts checked. Its
                // Checked event goes to GameEventStyleName_Checked, not StyleName_Checked.
                if (i == this.CurrentStyleIndex)
                    sbtn.StyleName.IsChecked = true;
                StyleZone.Children.Add(sbtn);

                StyleButtonArray[j] = sbtn;

                ++j;
            }
        }

        public void ShowStylePageBtn(bool state)
        {
            if (state)
            {
                // Only Next, Back and the style combo box are toggled. Hidden keeps their layout
                // space.
                Button_StyleNext.Visibility = System.Windows.Visibility.Visible;
                Button_StyleBack.Visibility = System.Windows.Visibility.Visible;
                ComboBox_StylePages.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Button_StyleNext.Visibility = System.Windows.Visibility.Hidden;
                Button_StyleBack.Visibility = System.Windows.Visibility.Hidden;
                ComboBox_StylePages.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        public void ColorPaletteEnable(bool state)
        {
            // Enabling turns on both palettes. When bRainbowSelect is false, selection 4 of
            // ColorPalette is switched off again, so that entry stays unavailable.
            if (state)
            {
                ColorPalette.IsEnabled = true;
                ColorPalette2.IsEnabled = true;

                if (this.bRainbowSelect == false)
                    ColorPalette.SetSelectionEnable(4, false);
            }
            else
            {
                // Disabling turns off both palettes as a whole, with no per-selection changes.
                ColorPalette.IsEnabled = false;
                ColorPalette2.IsEnabled = false;
            }
        }
    }
}
