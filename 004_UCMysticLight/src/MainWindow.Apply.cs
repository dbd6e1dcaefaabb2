/*
 * Handles the lighting page's mode toggles and applies the chosen lighting settings.
 * AllSync_Checked and Party_Checked switch between syncing the stacked devices and a party layout,
 * and both raise IsStackBtn while they clear the Party toggle so that Party_Unchecked does not
 * check it again. The speed and brightness handlers keep a run of level boxes checked from the
 * first one onward, and store the chosen level in CurrentSpeed or CurrentBright.
 * SynchronizeApplyData reads the palette and writes the color blocks and each part's style, color,
 * speed and brightness into MLModule.CLEDParser.List_PartItem and a series of LED keys through
 * MainData.SetRegKey. It then either runs styles on the synced parts or restarts the all-sync
 * thread. SetAmbiProfile posts whichever of three profiles is selected to the current game-mode
 * light object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.XPath;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using Version = System.Version;
using MLModule;

namespace UC_Mystic_Light
{
    public partial class MainWindow : UserControl
    {

        /// <summary>
        /// Shows and enables every stack button's sync box and clears every stack button. If no
        /// stack button was selected, the sync boxes act as one group toggle: if any box is
        /// unchecked they all become checked, and if all are checked they all become unchecked. If
        /// a stack button was selected, they all become checked. Example: with sync states checked,
        /// unchecked, checked and nothing stacked, bChecked is true, so all three end up checked.
        /// </summary>
        private void AllSync_Checked(object sender, RoutedEventArgs e)
        {

            // Becomes true when at least one non-null entry has its sync box unchecked, and is
            // used as the group state when nothing is stacked. Null entries are skipped in both
            // loops.
            bool bChecked = false;
            // Becomes true when at least one stack button is currently selected.
            bool bStackcheck = false;

            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonArray[i] != null)
                {
                    if (StackButtonArray[i].stack_button.IsChecked == true)
                    {
                        bStackcheck = true;
                    }
                    if (StackButtonArray[i].SyncCheck.IsChecked == false)
                    {
                        bChecked = true;
                    }

                }
            }

            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonArray[i] != null)
                {
                    StackButtonArray[i].SyncCheck.Visibility = Visibility.Visible;
                    if (bStackcheck == false)
                    {
                        StackButtonArray[i].SyncCheck.IsChecked = bChecked;
                    }
                    else
                    {
                        StackButtonArray[i].SyncCheck.IsChecked = true;
                    }
                    StackButtonArray[i].SyncCheck.IsEnabled = true;
                    StackButtonArray[i].stack_button.IsChecked = false;
                }
            }

            // IsBtnChangeCombo is true only while SetZoneAllSync runs and is set back to false
            // right after, so code that reads it sees true only during this call.
            IsBtnChangeCombo = true;
             SetZoneAllSync();
            IsBtnChangeCombo = false;
            // If SetMiddleImage fails, the error is logged and the rest of the switch to sync mode
            // still runs.
            try
            {
                SetMiddleImage("Sync", "");
            }
            catch (Exception ex)
            {
                MainData.LogMessage.WriteErrLog("All sync SetMiddleImage catch : " + ex.Message);
            }
            // Palette selection 4 is turned off in sync mode. The apply code sets RGBMode only
            // when focus 4 is chosen together with rainbow selection.
            ColorPalette.SetSelectionEnable(4, false);

            // IsStackBtn stays true while Party is cleared, so Party_Unchecked leaves it cleared.
            // bSelectParty is reset so that the next Party_Checked runs its setup again.
            IsStackBtn = true;

            Party.IsChecked = false;
            bSelectParty = false;
            IsStackBtn = false;
        }

        /// <summary>
        /// Stops Party from being cleared directly. Unless IsStackBtn has been set by code that
        /// clears it on purpose, as AllSync_Checked and Party_Checked do, the toggle is checked
        /// again at once.
        /// </summary>
        private void Party_Unchecked(object sender, RoutedEventArgs e)
        {
            if (IsStackBtn == false)
            {
                Party.IsChecked = true;
            }

        }


        private void Party_Checked(object sender, RoutedEventArgs e)
        {
            // bSelectParty makes the setup run once for each entry into party mode. It stays true
            // until AllSync_Checked clears it, so any further Checked events are ignored.
            if (bSelectParty == false)
            {


                bSelectParty = true;
                // IsStackBtn stays true while the stack buttons and AllSync are cleared.
                IsStackBtn = true;

                for (int i = 0; i < StackButtonArray.Length; i++)
                {
                    if (StackButtonArray[i] != null)
                    {
                        StackButtonArray[i].stack_button.IsChecked = false;
                    }
                }

                AllSync.IsChecked = false;

                IsStackBtn = false;

                // Party mode starts with empty device and sync panels and with the flip box
                // hidden.
                Canvas_DevicePanel.Children.Clear();
                Canvas_SyncPanel.Children.Clear();
                CheckBox_Flip.Visibility = Visibility.Collapsed;


                MiddleZoneState(true);

                // Because the count is fixed at five, listSpeedLevel and listBrightLevel must each
                // hold at least five boxes. All five of each are collapsed and their labels
                // hidden.
                for (int i = 0; i < 5; i++)
                {

                    listSpeedLevel[i].Visibility = Visibility.Collapsed;

                    listBrightLevel[i].Visibility = Visibility.Collapsed;
                }



                lblSpeed.Visibility = Visibility.Hidden;
                lblBright.Visibility = Visibility.Hidden;

            }

        }

        /// <summary>
        /// Makes the speed boxes act as a level bar: choosing box n checks boxes 0 to n and
        /// unchecks the rest. Nothing happens until bInited is set. bSpeedChecked blocks re-entry,
        /// because each IsChecked change below raises Checked again.
        /// </summary>
        private void SpeedLevel_Checked(object sender, RoutedEventArgs e)
        {
            if (bInited == false) return;
            if (bSpeedChecked == false)
            {
                bSpeedChecked = true;
                CheckBox oCheck = sender as CheckBox;
                // The level is read from the last character of the sender's name, so the sender
                // must be a CheckBox whose name ends in a single digit. A name ending in 3 gives
                // CurrentSpeed 3, which checks boxes 0 to 3; apply later stores CurrentSpeed + 1.
                CurrentSpeed = Convert.ToInt32(oCheck.Name.Substring(oCheck.Name.Length - 1));
                for (int i = 0; i < listSpeedLevel.Count; i++)
                {
                    if (i <= CurrentSpeed)
                        listSpeedLevel[i].IsChecked = true;
                    else
                        listSpeedLevel[i].IsChecked = false;
                }
                bSpeedChecked = false;
            }
        }

        /// <summary>
        /// Stops a speed box from being cleared by clicking it again: the sender is checked back
        /// on, and bSpeedUnChecked keeps that change from re-entering this handler.
        /// </summary>
        private void SpeedLevel_Unchecked(object sender, RoutedEventArgs e)
        {
            if (bInited == false) return;
            if (bSpeedUnChecked == false)
            {
                bSpeedUnChecked = true;
                CheckBox oCheck = sender as CheckBox;
                oCheck.IsChecked = true;
                bSpeedUnChecked = false;
            }
        }

        /// <summary>
        /// Applies the same level-bar rule as SpeedLevel_Checked to brightness. The chosen level
        /// goes into CurrentBright, and bBrightChecked blocks re-entry.
        /// </summary>
        private void BrightLevel_Checked(object sender, RoutedEventArgs e)
        {
            if (bInited == false) return;
            if (bBrightChecked == false)
            {
                bBrightChecked = true;
                CheckBox oCheck = sender as CheckBox;
                // A name ending in 0 gives CurrentBright 0, so only the first box stays checked.
                CurrentBright = Convert.ToInt32(oCheck.Name.Substring(oCheck.Name.Length - 1));
                for (int i = 0; i < listBrightLevel.Count; i++)
                {
                    if (i <= CurrentBright)
                        listBrightLevel[i].IsChecked = true;
                    else
                        listBrightLevel[i].IsChecked = false;
                }
                bBrightChecked = false;
            }
        }

        /// <summary>
        /// Keeps a brightness box checked when it is clicked off, the same way SpeedLevel_Unchecked
        /// does for speed.
        /// </summary>
        private void BrightLevel_Unchecked(object sender, RoutedEventArgs e)
        {
            if (bInited == false) return;
            if (bBrightUnChecked == false)
            {
                bBrightUnChecked = true;
                CheckBox oCheck = sender as CheckBox;
                oCheck.IsChecked = true;
                bBrightUnChecked = false;
            }
        }

        /// <summary>
        /// Collects the palette state and applies it. In all-sync mode it switches the synced
        /// parts, runs styles on them and stores the all-sync color. Otherwise it writes style,
        /// color, brightness and speed into List_PartItem for the selected part or for all of
        /// tempList, saves the profile and restarts the all-sync thread. In both modes the four
        /// color blocks and the tags of the synced stack buttons are stored.
        /// </summary>
        private void SynchronizeApplyData()
        {
            // The enabled state of the first path block and the focused block are saved, so both
            // can be restored after the loop below moves focus.
            bool bEnable = ColorPalette.Array_PathBlock[0].IsEnabled;
            int temp = ColorPalette.ColorBlockFocus;
            // The typed RGB is captured before focus moves, because moving focus can change the
            // text boxes. A box that does not hold a number from 0 to 255 counts as 0.
            byte[] Array_RGB = ColorPalette.GetCurrentRGB;
            String StrRGB = "";
            Array_ColorBlock = new byte[4][];
            // Moving focus to each of the four blocks in turn makes GetCurrentRGB return that
            // block's color. StrRGB gets "r,g,b," for each block, so red, green, blue and white
            // blocks give "255,0,0,0,255,0,0,0,255,255,255,255," with a trailing comma.
            for (int i = 0; i < 4; i++)
            {
                ColorPalette.ColorBlockFocus = i;
                Array_ColorBlock[i] = new byte[] { ColorPalette.GetCurrentRGB[0], ColorPalette.GetCurrentRGB[1], ColorPalette.GetCurrentRGB[2] };
                StrRGB += ColorPalette.GetCurrentRGB[0].ToString() + "," + ColorPalette.GetCurrentRGB[1].ToString() + "," + ColorPalette.GetCurrentRGB[2].ToString() + ",";
            }
            // The blocks are redrawn from the captured colors, then the enabled state read before
            // the loop is put back.
            ColorPalette.InitBlockColor(Array_ColorBlock, Array_RGB);
            ColorPalette.IsEnabled = bEnable;
            CheckSupportRainbowSelect();

            // Focus returns to the block that was active before the loop. IsTextChangeEvent is
            // true only while the text boxes are refilled with the RGB captured before the loop.
            ColorPalette.ColorBlockFocus = temp;
            IsTextChangeEvent = true;
            ColorPalette.Text_ColorR.Text = Array_RGB[0].ToString();
            ColorPalette.Text_ColorG.Text = Array_RGB[1].ToString();
            ColorPalette.Text_ColorB.Text = Array_RGB[2].ToString();
            IsTextChangeEvent = false;


            // All twelve block values are stored as one comma-separated string.
            MainData.SetRegKey("LED", "Save_ColorBlock", StrRGB, RegistryValueKind.String);


            // All-sync branch. Each synced stack button covers iCount consecutive part indexes,
            // starting at iStartIndex.
            if ((bool)AllSync.IsChecked)
            {
                List_SwitchIndex = "";
                String StrSRIndex = "";
                for (int i = 0; i < StackButtonArray.Length; i++)
                {
                    if (StackButtonArray[i] != null)
                    {
                        if (StackButtonArray[i].SyncCheck.IsChecked == true)
                        {
                            int startindex = StackButtonArray[i].iStartIndex;
                            // Each covered part has its LEDEffect cleared and its index added. A
                            // button with iStartIndex 6 and iCount 3 adds "6,7,8,", and StrSRIndex
                            // gets "6,".
                            for (int j = 0; j < StackButtonArray[i].iCount; j++)
                            {
                                List_SwitchIndex += startindex.ToString() + ",";
                                MLModule.CLEDParser.List_PartItem[startindex].LEDEffect = false;
                                startindex++;
                            }
                            StrSRIndex += StackButtonArray[i].iStartIndex.ToString() + ",";
                        }
                    }
                }
                // Every entry added is at least two characters long, so this test means at least
                // one index was added. The trailing comma is dropped before the list is stored and
                // SaveData(true) is called.
                if (List_SwitchIndex.Length > 1)
                {
                    List_SwitchIndex = List_SwitchIndex.Substring(0, List_SwitchIndex.Length - 1);
                    MainData.SetRegKey("LED", "ML_UI_Switch", List_SwitchIndex, RegistryValueKind.String);
                    MLModule.CLEDParser.SaveData(true);
                }

                // Runs only if at least one button is synced. The calling thread sleeps for
                // AllDelayTime, then the color is read and RunStyles gets the comma-joined start
                // indexes, for example "0,6".
                if (StrSRIndex.Length > 1)
                {
                    Thread.Sleep(AllDelayTime);

                    CurrentAllSyncR = ColorPalette.GetCurrentRGB[0];
                    CurrentAllSyncG = ColorPalette.GetCurrentRGB[1];
                    CurrentAllSyncB = ColorPalette.GetCurrentRGB[2];

                    StrSRIndex = StrSRIndex.Substring(0, StrSRIndex.Length - 1);
                    RunStyles(StrSRIndex, CurrentStyleIndex, ColorPalette.GetCurrentRGB[0], ColorPalette.GetCurrentRGB[1], ColorPalette.GetCurrentRGB[2]);
                }

                // ML_UI_Switch is cleared after use. If no buttons are synced, CurrentAllSyncR, G
                // and B keep their earlier values, and those earlier values are what get stored.
                MainData.SetRegKey("LED", "ML_UI_Switch", "", RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncStyleIndex", CurrentAllSyncStyleIndex.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncR", CurrentAllSyncR.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncG", CurrentAllSyncG.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncB", CurrentAllSyncB.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentPartPage", "ALL", RegistryValueKind.String);

            }
            else
            {
                // Branch for a single part or a group of parts. Array_MultiColorValue is flattened
                // into "r,g,b," triples. The result is stored only when the first chipset of
                // tempList[0] is one of the four listed, under a key ending in that part's
                // ExtendParameter1[1].
                MainData.SetRegKey("LED", "CurrentPartPage", CurrentPartTag, RegistryValueKind.String);
                string multicolors = "";


                for (int i = 0; i < Array_MultiColorValue.Length; i++)
                {
                    multicolors += Array_MultiColorValue[i][0].ToString() + ",";
                    multicolors += Array_MultiColorValue[i][1].ToString() + ",";
                    multicolors += Array_MultiColorValue[i][2].ToString() + ",";
                }
                switch (tempList[0].Chipest[0])
                {
                    case EnumChipest.WLAA54F:
                    case EnumChipest.WLAA54F_CF:
                    case EnumChipest.WLAA53F:
                    case EnumChipest.WLAA52F:
                       
                        MainData.SetRegKey("LED", "MultiColors" + tempList[0].ExtendParameter1[1].ToString(), multicolors, RegistryValueKind.String);
                        break;
                }

                multicolors = "";

                // The four multi-color buttons in canB926MultiColors hold their color in
                // PartName.Tag as "r,g,b". With SelectAll checked, every button takes the current
                // color; otherwise only the checked buttons do. All four tags are appended in
                // either case, so the stored string always holds four triples.
                if (CheckBox_B926_SelectAll.SelectAll.IsChecked == true)
                {
                    for (int i = 0; i < 4; i++)
                    {

                      (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.Tag = ColorPalette.GetCurrentRGB[0].ToString() + "," + ColorPalette.GetCurrentRGB[1].ToString() + "," + ColorPalette.GetCurrentRGB[2].ToString();
                        Array_B926MultiColorValue[i][0] = ColorPalette.GetCurrentRGB[0];
                        Array_B926MultiColorValue[i][1] = ColorPalette.GetCurrentRGB[1];
                        Array_B926MultiColorValue[i][2] = ColorPalette.GetCurrentRGB[2];

                        multicolors += (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.Tag.ToString() + ",";
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if ((canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked == true)
                        {
                         (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.Tag = ColorPalette.GetCurrentRGB[0].ToString() + "," + ColorPalette.GetCurrentRGB[1].ToString() + "," + ColorPalette.GetCurrentRGB[2].ToString();
                            Array_B926MultiColorValue[i][0] = ColorPalette.GetCurrentRGB[0];
                            Array_B926MultiColorValue[i][1] = ColorPalette.GetCurrentRGB[1];
                            Array_B926MultiColorValue[i][2] = ColorPalette.GetCurrentRGB[2];
                        }
                        multicolors += (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.Tag.ToString() + ",";

                    }

                }
                MainData.SetRegKey("LED", "B926MultiColors", multicolors, RegistryValueKind.String);
                SetAnimation();

                List<int> AllSyncIDS = new List<int>();

                // If the current part has a stack button, the first match is taken out of sync:
                // its sync box is cleared, the all-sync thread is stopped and ChangeAllLists is
                // called with its start index and -1. If there is no match, the thread keeps
                // running until StartAllSyncThread is called below.
                for (int i = 0; i < StackButtonArray.Length; i++)
                {
                    if ((StackButtonArray[i] != null) && StackButtonArray[i].stack_button.Tag.ToString() == CurrentPartTag)
                    {
                        StackButtonArray[i].SyncCheck.IsChecked = false;
                        StopAllSyncThread();
                        AllSyncIDS.Add(StackButtonArray[i].iStartIndex);
                        ChangeAllLists(AllSyncIDS, -1);
                        break;
                    }
                }

                // The profile is saved to ML3.cfg before the part records are changed below.
                SaveProfile("ML3.cfg", false);

                // Select-all case: CycleNumberIndex is set to ALL and tempList is applied as one
                // group.
                if (CheckBox_SelectAll.SelectAll.IsChecked == true)
                {
                    MainData.SetRegKey("LED", "CycleNumberIndex", "ALL", RegistryValueKind.String);
                    // For SV types, the record that gets changed is the one just before
                    // tempList[0] in List_PartItem (Index - 1), not the tempList items themselves.
                    if (tempList[0].ItemType.IndexOf("SV") > -1)
                    {
                        switch (tempList[0].Chipest[0])
                        {
                            // For T34598, the style indexes of tempList[1] and tempList[2] are
                            // joined as "a,b", so tempList needs at least three entries here.
                            case EnumChipest.T34598:
                                String TrioStyle;
                                TrioStyle = tempList[1].StyleSelectIndex.ToString() + "," + tempList[2].StyleSelectIndex.ToString();
                                MainData.SetRegKey("LED", "TRIO FRONT", TrioStyle, RegistryValueKind.String);
                                break;
                        }
                        MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].LEDEffect = true;
                        MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].StyleSelectIndex = CurrentStyleIndex;
                        // Both branches write the same RGB. RGBMode is true only when rainbow
                        // selection is on and palette focus is 4.
                        if (bRainbowSelect && ColorPalette.ColorBlockFocus == 4)
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBValue[0] = ColorPalette.GetCurrentRGB[0];
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBValue[1] = ColorPalette.GetCurrentRGB[1];
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBValue[2] = ColorPalette.GetCurrentRGB[2];
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBMode = true;
                        }
                        else
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBValue[0] = ColorPalette.GetCurrentRGB[0];
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBValue[1] = ColorPalette.GetCurrentRGB[1];
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBValue[2] = ColorPalette.GetCurrentRGB[2];
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].RGBMode = false;
                        }
                        // The direction is stored as 7 when rdbRight is checked and as 0
                        // otherwise, under a key ending in ExtendParameter1[0].
                        MainData.SetRegKey("LED", "LED DIRECTION" + MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].ExtendParameter1[0].ToString(), rdbRight.IsChecked == true ? "7" : "0", RegistryValueKind.String);
                        // Brightness[1] is the chosen level plus one, capped at Brightness[0].
                        // CurrentBright 4 with Brightness[0] of 3 gives 3, and CurrentBright 1
                        // gives 2. When the level boxes are disabled, Brightness[1] is set to
                        // Brightness[0].
                        if (listBrightLevel[0].IsEnabled)
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Brightness[1] = (CurrentBright + 1) > MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Brightness[0] ? MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Brightness[0] : (CurrentBright + 1);
                        }
                        else
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Brightness[1] = MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Brightness[0];
                        }

                        // Speed[1] follows the same rule, using CurrentSpeed and Speed[0].
                        if (listSpeedLevel[0].IsEnabled)
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Speed[1] = (CurrentSpeed + 1) > MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Speed[0] ? MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Speed[0] : (CurrentSpeed + 1);
                        }
                        else
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Speed[1] = MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Speed[0];
                        }



                        // ML_UI_Apply is set before SetSubSyncStatus is called with status 3 on
                        // the record's main device.
                        MainData.SetRegKey("LED", "ML_UI_Apply", "True", RegistryValueKind.String);
                        MLModule.CLEDParser.SetSubSyncStatus(MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].MainDevice, 3, MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].Index);
                    }
                    else
                    {
                        // Non-SV group: each item is read at its own Index, without the - 1 used
                        // in the SV case.
                        for (int i = 0; i < tempList.Count; i++)
                        {
                            // For F75111, F75111VM or F71901 parts of type JRAINBOW, STRIP,
                            // FAN_HD, FAN_LL or FAN_SP, only LEDEffect is set; their style, color,
                            // brightness and speed keep their earlier values.
                            if ((MLModule.CLEDParser.List_PartItem[tempList[i].Index].Chipest[0] == EnumChipest.F75111 || MLModule.CLEDParser.List_PartItem[tempList[i].Index].Chipest[0] == EnumChipest.F75111VM || MLModule.CLEDParser.List_PartItem[tempList[i].Index].Chipest[0] == EnumChipest.F71901) && (MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.JRAINBOW || MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.STRIP || MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.FAN_HD || MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.FAN_LL || MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.FAN_SP))
                            {
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].LEDEffect = true;
                                continue;
                            }
                            

                            MLModule.CLEDParser.List_PartItem[tempList[i].Index].LEDEffect = true;
                            // A HeadsetPass part searches its own Style list for the style equal
                            // to the first item's Style[CurrentStyleIndex], and uses index 1 if
                            // none matches. A FAN_SP part does the same search but keeps its old
                            // index if none matches. All other types use CurrentStyleIndex
                            // directly.
                            if (MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.HeadsetPass)
                            {
                                int index = MLModule.CLEDParser.List_PartItem[tempList[i].Index].Style.FindIndex(x => x == MLModule.CLEDParser.List_PartItem[tempList[0].Index].Style[CurrentStyleIndex]);
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].StyleSelectIndex = index > -1 ? index : 1;
                            }
                            else if (MLModule.CLEDParser.List_PartItem[tempList[i].Index].DeviceName[0] == EnumDeviceName.FAN_SP)
                            {
                                int index = MLModule.CLEDParser.List_PartItem[tempList[i].Index].Style.FindIndex(x => x == MLModule.CLEDParser.List_PartItem[tempList[0].Index].Style[CurrentStyleIndex]);
                                if (index > -1)
                                {
                                    MLModule.CLEDParser.List_PartItem[tempList[i].Index].StyleSelectIndex = index;
                                }
                            }
                            else
                            {
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].StyleSelectIndex = CurrentStyleIndex;
                            }

                            // Color, brightness and speed are applied with the same caps as in the
                            // SV case.
                            MLModule.CLEDParser.List_PartItem[tempList[i].Index].RGBValue[0] = ColorPalette.GetCurrentRGB[0];
                            MLModule.CLEDParser.List_PartItem[tempList[i].Index].RGBValue[1] = ColorPalette.GetCurrentRGB[1];
                            MLModule.CLEDParser.List_PartItem[tempList[i].Index].RGBValue[2] = ColorPalette.GetCurrentRGB[2];
                            if (listBrightLevel[0].IsEnabled)
                            {
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].Brightness[1] = (CurrentBright + 1) > MLModule.CLEDParser.List_PartItem[tempList[i].Index].Brightness[0] ? MLModule.CLEDParser.List_PartItem[tempList[i].Index].Brightness[0] : (CurrentBright + 1);
                            }
                            else
                            {
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].Brightness[1] = MLModule.CLEDParser.List_PartItem[tempList[i].Index].Brightness[0];
                            }

                            if (listSpeedLevel[0].IsEnabled)
                            {
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].Speed[1] = (CurrentSpeed + 1) > MLModule.CLEDParser.List_PartItem[tempList[i].Index].Speed[0] ? MLModule.CLEDParser.List_PartItem[tempList[i].Index].Speed[0] : (CurrentSpeed + 1);
                            }
                            else
                            {
                                MLModule.CLEDParser.List_PartItem[tempList[i].Index].Speed[1] = MLModule.CLEDParser.List_PartItem[tempList[i].Index].Speed[0];
                            }

                        }


                        // Status 3 is sent once for the whole group, using the main device and
                        // index of tempList[0].
                        MainData.SetRegKey("LED", "ML_UI_Apply", "True", RegistryValueKind.String);
                        MLModule.CLEDParser.SetSubSyncStatus(MLModule.CLEDParser.List_PartItem[tempList[0].Index].MainDevice, 3, MLModule.CLEDParser.List_PartItem[tempList[0].Index].Index);

                    }
                }
                else
                {
                    // Single-part case: CycleNumberIndex is set to CurrentPartIndex.
                    MainData.SetRegKey("LED", "CycleNumberIndex", CurrentPartIndex.ToString(), RegistryValueKind.String);

                    // For an F71901 part, the device type is stored as text under its own key.
                    // Device types not listed in the switch write nothing.
                    if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0] == EnumChipest.F71901)
                    {
                        switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].DeviceName[0])
                        {
                            case EnumDeviceName.JRAINBOW:
                                MainData.SetRegKey("LED", "MB RENESAS JTYPE", "JRAINBOW", RegistryValueKind.String);
                                break;
                            case EnumDeviceName.STRIP:
                                MainData.SetRegKey("LED", "MB RENESAS JTYPE", "STRIP", RegistryValueKind.String);
                                break;
                            case EnumDeviceName.FAN_HD:
                                MainData.SetRegKey("LED", "MB RENESAS JTYPE", "FAN_HD", RegistryValueKind.String);
                                break;
                            case EnumDeviceName.FAN_LL:
                                MainData.SetRegKey("LED", "MB RENESAS JTYPE", "FAN_LL", RegistryValueKind.String);
                                break;
                            case EnumDeviceName.FAN_SP:
                                MainData.SetRegKey("LED", "MB RENESAS JTYPE", "FAN_SP", RegistryValueKind.String);
                                break;
                        }
                    }
                    String strSwitchIndex = "";
                    // If the current part was off, every other item in tempList is turned on and
                    // its index is listed. An SV1 part also turns on the record just before
                    // tempList[0]. The list keeps its trailing comma.
                    if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].LEDEffect == false)
                    {
                        foreach (PartItem item in tempList)
                        {
                            if (item.Index != CurrentPartIndex)
                            {
                                item.LEDEffect = true;
                                strSwitchIndex += item.Index.ToString() + ",";
                            }
                        }

                        if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ItemType == "SV1")
                        {
                            MLModule.CLEDParser.List_PartItem[tempList[0].Index - 1].LEDEffect = true;
                        }

                        // The switch list is stored and saved only when tempList has more than one
                        // item, followed by a 500 ms pause on the calling thread.
                        if (tempList.Count > 1)
                        {
                            MainData.SetRegKey("LED", "ML_UI_Switch", strSwitchIndex, RegistryValueKind.String);
                            MLModule.CLEDParser.SaveData(true);
                            Thread.Sleep(500);
                        }
                    }
                    // RGBMode is reset here and then set again by the rainbow check below.
                    MLModule.CLEDParser.List_PartItem[CurrentPartIndex].LEDEffect = true;
                    MLModule.CLEDParser.List_PartItem[CurrentPartIndex].StyleSelectIndex = CurrentStyleIndex;
                    MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBMode = false;
                    // SV parts store direction 0 when rdbLeft is checked and 7 when rdbRight is
                    // checked; if neither is checked, nothing is written.
                    if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ItemType.IndexOf("SV") > -1)
                    {
                        if (rdbLeft.IsChecked == true)
                        {
                            MainData.SetRegKey("LED", "LED DIRECTION" + MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ExtendParameter1[0].ToString(), "0", RegistryValueKind.String);
                        }
                        else if (rdbRight.IsChecked == true)
                        {
                            MainData.SetRegKey("LED", "LED DIRECTION" + MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ExtendParameter1[0].ToString(), "7", RegistryValueKind.String);
                        }
                    }

                    // The same rainbow rule as in the group case: RGBMode is true only with
                    // rainbow selection on and focus 4.
                    if (bRainbowSelect && ColorPalette.ColorBlockFocus == 4)
                    {
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[0] = ColorPalette.GetCurrentRGB[0];
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[1] = ColorPalette.GetCurrentRGB[1];
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2] = ColorPalette.GetCurrentRGB[2];
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBMode = true;
                    }
                    else
                    {
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[0] = ColorPalette.GetCurrentRGB[0];
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[1] = ColorPalette.GetCurrentRGB[1];
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBValue[2] = ColorPalette.GetCurrentRGB[2];
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].RGBMode = false;
                    }

                    // Brightness and speed use the same caps as above.
                    if (listBrightLevel[0].IsEnabled)
                    {
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Brightness[1] = (CurrentBright + 1) > MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Brightness[0] ? MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Brightness[0] : (CurrentBright + 1);
                    }
                    else
                    {
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Brightness[1] = MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Brightness[0];
                    }

                    if (listSpeedLevel[0].IsEnabled)
                    {
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Speed[1] = (CurrentSpeed + 1) > MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Speed[0] ? MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Speed[0] : (CurrentSpeed + 1);
                    }
                    else
                    {
                        MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Speed[1] = MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Speed[0];
                    }

                    MainData.SetRegKey("LED", "ML_UI_Apply", "True", RegistryValueKind.String);

                    // Headset parts get status 3; every other part gets status 2.
                    if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].DeviceName[0] == EnumDeviceName.Headset)
                    {
                        MLModule.CLEDParser.SetSubSyncStatus(MLModule.CLEDParser.List_PartItem[CurrentPartIndex].MainDevice, 3, MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Index);
                    }
                    else
                    {
                        MLModule.CLEDParser.SetSubSyncStatus(MLModule.CLEDParser.List_PartItem[CurrentPartIndex].MainDevice, 2, MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Index);
                    }
                }
                // If Convert.ToInt32 rejects the cycle number text, such as empty, non-numeric or
                // out-of-range input, "20" is stored instead. A parsed value is passed as an int
                // with a String value kind.
                try
                {
                    MainData.SetRegKey("LED", "CycleNumber", Convert.ToInt32(tbxCycleNumber.Text), RegistryValueKind.String);
                }
                catch
                {
                    MainData.SetRegKey("LED", "CycleNumber", "20", RegistryValueKind.String);
                }

                // The all-sync thread is started again after the part settings are applied.
                StartAllSyncThread();
            }
            //save current AllSync
            String List_AllSyncChan = "";

            // The tags of every stack button whose sync box is checked are stored with a trailing
            // comma, or an empty string is stored when none are checked.
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonArray[i] != null)
                {
                    if (StackButtonArray[i].SyncCheck.IsChecked == true)
                    {
                        List_AllSyncChan += StackButtonArray[i].stack_button.Tag.ToString() + ",";
                    }
                }
            }
            MainData.SetRegKey("LED", "AllSyncChan", List_AllSyncChan, RegistryValueKind.String);
        }

        /// <summary>
        /// The Apply button only pushes the selected ambient profile; this handler does not call
        /// SynchronizeApplyData.
        /// </summary>
        private void Button_Apply_Click(object sender, RoutedEventArgs e)
        {
            SetAmbiProfile();
        }

        /// <summary>
        /// Set Ambi Profile.
        /// </summary>
        private void SetAmbiProfile()
        {
            // The first checked item among the first three ProfileColorZone children becomes
            // profile 0, 1 or 2. A value of -1 means none is checked, and then nothing is posted.
            int profile = -1;

            for (int i = 0; i < 3; i++)
            {
                if ((ProfileColorZone.Children[i] as UserControl_ProfileColorBTN).StyleName.IsChecked == true)
                {
                    profile = i;
                    break;
                }
            }

            if (profile >= 0)
            {
                // The profile is written into the events entry at position CurrentStyleIndex of
                // the light object chosen by Panel_GameModeSync.iCurrentToken, so it depends on
                // the enumeration order of events. PostLightObj then sends that object by its
                // application token.
                MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(CurrentStyleIndex).Value.vfx_infos.current_profile = profile;
                PostLightObj(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].application_token);
            }
        }


    }//end of class mainwindow
}
