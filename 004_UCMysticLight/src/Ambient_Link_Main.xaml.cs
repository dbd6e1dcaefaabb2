/*
 * Loads a lighting profile from an INI file and turns it into per-effect lists of part positions
 * in CLEDParser.List_PartItem, then applies it and restarts the all-sync thread. LoadProfile stops
 * the sync thread, optionally restores the colour palette and style page, rebuilds every effect
 * list and colour, and ends in ApplyProfile. ApplyProfile clears LEDEffect on the listed parts,
 * writes their Index values and the all-sync settings to the registry once bInited is set, sleeps
 * AllDelayTime, then starts the thread again. The Image callbacks turn MainData's enter, leave and
 * checked callback indices into device-button styles. ColorChangeCallBack copies the palette's
 * current RGB into the selected multi-colour slot.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;

using Microsoft.Win32;

using System.Runtime.Serialization.Json;

using MLModule;
using System.Windows.Threading;

namespace UC_Mystic_Light
{
    public partial class MainWindow : UserControl
    {
        /// <summary>
        /// Reads the profile in a fixed order: palette (when bProfile), stop sync, each effect list
        /// with its colour, style page (when bProfile), then ApplyProfile. With bProfile false, the
        /// palette and style index are left as they are, but every effect list is still rebuilt and
        /// applied.
        /// </summary>
        public void LoadProfile(string filename, bool bProfile = true)
        {
            // Every later read goes through this one reader, so all sections and keys come from
            // the single file named by filename.
            Class_INI iniFile = new Class_INI(filename);

            // The palette holds four saved blocks plus one current colour, all read from the
            // ColorPalette section.
            if (bProfile)
            {
                // Block i uses the keys Block{i}_R, Block{i}_G and Block{i}_B, for i from 0 to 3,
                // so the array always has four entries.
                byte[][] MyArray = new byte[4][];

                for (int i = 0; i < 4; i++)
                {
                    // Each channel starts at 0, so a missing key leaves that channel black rather
                    // than failing.
                    byte r = 0;
                    byte g = 0;
                    byte b = 0;

                    // A first read with an empty default tests whether the key holds text. Only
                    // non-empty text is converted, and Convert.ToByte throws on text that is not a
                    // number from 0 to 255.
                    if (iniFile.IniReadValue("ColorPalette", "Block" + i.ToString() + "_R", "") != "")
                    {
                        r = Convert.ToByte(iniFile.IniReadValue("ColorPalette", "Block" + i.ToString() + "_R", "0"));
                    }
                    if (iniFile.IniReadValue("ColorPalette", "Block" + i.ToString() + "_G", "") != "")
                    {
                        g = Convert.ToByte(iniFile.IniReadValue("ColorPalette", "Block" + i.ToString() + "_G", "0"));
                    }
                    if (iniFile.IniReadValue("ColorPalette", "Block" + i.ToString() + "_B", "") != "")
                    {
                        b = Convert.ToByte(iniFile.IniReadValue("ColorPalette", "Block" + i.ToString() + "_B", "0"));
                    }

                    // Each block is stored as R, G, B in that order, the layout InitBlockColor is
                    // given.
                    MyArray[i] = new byte[] { r, g, b };
                }

                byte[] CurrentArray = { 255, 0, 0 };

                byte Current_R = 0;
                byte Current_G = 0;
                byte Current_B = 0;
                // Current_R, Current_G and Current_B follow the same presence check, so a missing
                // key gives 0 for that channel.
                if (iniFile.IniReadValue("ColorPalette", "Current_R", "") != "")
                {
                    Current_R = Convert.ToByte(iniFile.IniReadValue("ColorPalette", "Current_R", "0"));
                }
                if (iniFile.IniReadValue("ColorPalette", "Current_G", "") != "")
                {
                    Current_G = Convert.ToByte(iniFile.IniReadValue("ColorPalette", "Current_G", "0"));
                }
                if (iniFile.IniReadValue("ColorPalette", "Current_B", "") != "")
                {
                    Current_B = Convert.ToByte(iniFile.IniReadValue("ColorPalette", "Current_B", "0"));
                }

                CurrentArray = new byte[] { Current_R, Current_G, Current_B };

                // The four blocks and the current colour are handed over together, after all keys
                // have been read.
                ColorPalette.InitBlockColor(MyArray, CurrentArray);
                ColorPalette.SetSelectionEnable(4, false);
            }

            // The sync thread is stopped before any effect list is cleared and refilled.
            // ApplyProfile is the step that starts it again.
            StopAllSyncThread();

            #region -- Off parts --
            string regValue2 = "";
            // ListString is one comma-separated line per effect section. A missing or empty value
            // leaves the list empty after the Clear below.
            if (iniFile.IniReadValue("list_Off", "ListString", "") != "")
            {
                regValue2 = iniFile.IniReadValue("list_Off", "ListString", "");
            }

            // Clearing first means the profile replaces the old membership instead of adding to
            // it.
            list_Off.Clear();
            if (regValue2 != "")
            {
                // Each comma-separated item names one part in one of three forms, and each form is
                // looked up in CLEDParser.List_PartItem.
                string[] items = regValue2.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    // A pipe means MainPort|SubPort|Index, matched on all three fields. The item
                    // needs at least three pipe-separated fields, and the third must parse as an
                    // int, for the predicate to run.
                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        // For example, "A|B|5" matches the first part whose Main_Port is "A",
                        // whose Sub_Port is "B" and whose Index is 5. The position of that part in
                        // the list is stored, not its Index.
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        // The literal item SLI matches the first part whose ItemType is "S01".
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        // Any other item is read as a bare part Index. The conversion runs inside
                        // the predicate, so non-numeric text throws once a part is tested.
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    // FindIndex returns -1 when nothing matches, so unknown parts are dropped
                    // without error. An item listed twice is added twice.
                    if (iIndex > -1)
                    {
                        list_Off.Add(iIndex);
                    }
                }
            }
            #endregion

            #region -- NoAnimation parts --
            string regValue = "";
            if (iniFile.IniReadValue("list_NoAnimation", "ListString", "") != "")
            {
                regValue = iniFile.IniReadValue("list_NoAnimation", "ListString", "");
            }

            // The NoAnimation list uses the same three item forms and the same skip-on-no-match
            // rule as the Off list.
            list_NoAnimation.Clear();
            if (regValue != "")
            {
                string[] items = regValue.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_NoAnimation.Add(iIndex);
                    }
                }
            }

            // Each colour channel is replaced only when its key has text. Otherwise the field
            // keeps whatever value it held before this load.
            if (iniFile.IniReadValue("list_NoAnimation", "ColorR", "") != "")
            {
                NoAnimation_R = Convert.ToByte(iniFile.IniReadValue("list_NoAnimation", "ColorR", "255"));
            }

            if (iniFile.IniReadValue("list_NoAnimation", "ColorG", "") != "")
            {
                NoAnimation_G = Convert.ToByte(iniFile.IniReadValue("list_NoAnimation", "ColorG", "0"));
            }

            if (iniFile.IniReadValue("list_NoAnimation", "ColorB", "") != "")
            {
                NoAnimation_B = Convert.ToByte(iniFile.IniReadValue("list_NoAnimation", "ColorB", "0"));
            }
            #endregion

            #region -- Breathing parts --
            string regValue4 = "";
            if (iniFile.IniReadValue("list_Breathing", "ListString", "") != "")
            {
                regValue4 = iniFile.IniReadValue("list_Breathing", "ListString", "");
            }

            // The Breathing list is rebuilt the same way and has its own ColorR, ColorG and ColorB
            // keys.
            list_Breathing.Clear();
            if (regValue4 != "")
            {
                string[] items = regValue4.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Breathing.Add(iIndex);
                    }
                }
            }

            // As with NoAnimation, a missing Breathing channel keeps its previous value.
            if (iniFile.IniReadValue("list_Breathing", "ColorR", "") != "")
            {
                Breathing_R = Convert.ToByte(iniFile.IniReadValue("list_Breathing", "ColorR", "255"));
            }

            if (iniFile.IniReadValue("list_Breathing", "ColorG", "") != "")
            {
                Breathing_G = Convert.ToByte(iniFile.IniReadValue("list_Breathing", "ColorG", "0"));
            }

            if (iniFile.IniReadValue("list_Breathing", "ColorB", "") != "")
            {
                Breathing_B = Convert.ToByte(iniFile.IniReadValue("list_Breathing", "ColorB", "0"));
            }
            #endregion

            #region -- Flashing parts --
            string regValue5 = "";
            if (iniFile.IniReadValue("list_Flashing", "ListString", "") != "")
            {
                regValue5 = iniFile.IniReadValue("list_Flashing", "ListString", "");
            }

            // The Flashing list and its colour follow the same rules.
            list_Flashing.Clear();
            if (regValue5 != "")
            {
                string[] items = regValue5.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Flashing.Add(iIndex);
                    }
                }
            }

            if (iniFile.IniReadValue("list_Flashing", "ColorR", "") != "")
            {
                Flashing_R = Convert.ToByte(iniFile.IniReadValue("list_Flashing", "ColorR", "255"));
            }

            if (iniFile.IniReadValue("list_Flashing", "ColorG", "") != "")
            {
                Flashing_G = Convert.ToByte(iniFile.IniReadValue("list_Flashing", "ColorG", "0"));
            }

            if (iniFile.IniReadValue("list_Flashing", "ColorB", "") != "")
            {
                Flashing_B = Convert.ToByte(iniFile.IniReadValue("list_Flashing", "ColorB", "0"));
            }
            #endregion

            #region -- Marquee parts --
            string regValue6 = "";
            if (iniFile.IniReadValue("list_Marquee", "ListString", "") != "")
            {
                regValue6 = iniFile.IniReadValue("list_Marquee", "ListString", "");
            }

            // The Marquee list and its colour follow the same rules.
            list_Marquee.Clear();
            if (regValue6 != "")
            {
                string[] items = regValue6.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Marquee.Add(iIndex);
                    }
                }
            }

            if (iniFile.IniReadValue("list_Marquee", "ColorR", "") != "")
            {
                Marquee_R = Convert.ToByte(iniFile.IniReadValue("list_Marquee", "ColorR", "255"));
            }

            if (iniFile.IniReadValue("list_Marquee", "ColorG", "") != "")
            {
                Marquee_G = Convert.ToByte(iniFile.IniReadValue("list_Marquee", "ColorG", "0"));
            }

            if (iniFile.IniReadValue("list_Marquee", "ColorB", "") != "")
            {
                Marquee_B = Convert.ToByte(iniFile.IniReadValue("list_Marquee", "ColorB", "0"));
            }
            #endregion

            #region -- Rainbow parts --
            string regValue7 = "";
            if (iniFile.IniReadValue("list_Rainbow", "ListString", "") != "")
            {
                regValue7 = iniFile.IniReadValue("list_Rainbow", "ListString", "");
            }

            // The Rainbow list stores only membership. Its section has no colour keys, so no
            // colour field changes here.
            list_Rainbow.Clear();
            if (regValue7 != "")
            {
                string[] items = regValue7.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Rainbow.Add(iIndex);
                    }
                }
            }
            #endregion

            #region -- ColorShift parts --
            string regValue8 = "";
            if (iniFile.IniReadValue("list_ColorShift", "ListString", "") != "")
            {
                regValue8 = iniFile.IniReadValue("list_ColorShift", "ListString", "");
            }

            // The ColorShift list stores only membership and reads no colour keys.
            list_ColorShift.Clear();
            if (regValue8 != "")
            {
                string[] items = regValue8.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_ColorShift.Add(iIndex);
                    }
                }
            }
            #endregion

            #region -- Lapped parts --
            string regValue9 = "";
            if (iniFile.IniReadValue("list_Lapped", "ListString", "") != "")
            {
                regValue9 = iniFile.IniReadValue("list_Lapped", "ListString", "");
            }

            // The Lapped list stores only membership and reads no colour keys.
            list_Lapped.Clear();
            if (regValue9 != "")
            {
                string[] items = regValue9.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Lapped.Add(iIndex);
                    }
                }
            }
            #endregion

            #region -- Sequence parts --
            string regValue10 = "";
            if (iniFile.IniReadValue("list_Sequence", "ListString", "") != "")
            {
                regValue10 = iniFile.IniReadValue("list_Sequence", "ListString", "");
            }

            // The Sequence list stores only membership and reads no colour keys.
            list_Sequence.Clear();
            if (regValue10 != "")
            {
                string[] items = regValue10.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Sequence.Add(iIndex);
                    }
                }
            }
            #endregion

            #region -- Music parts --
            string regValue11 = "";
            if (iniFile.IniReadValue("list_Music", "ListString", "") != "")
            {
                regValue11 = iniFile.IniReadValue("list_Music", "ListString", "");
            }

            // The Music list is rebuilt and, like the single-colour effects, has its own colour
            // keys.
            list_Music.Clear();
            if (regValue11 != "")
            {
                string[] items = regValue11.Split(',');
                foreach (string item_temp in items)
                {
                    int iIndex = -1;
                    string[] item_temp2;

                    if (item_temp.IndexOf("|") > -1)
                    {
                        item_temp2 = item_temp.Split('|');
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Main_Port == item_temp2[0] &&
                            x.Sub_Port == item_temp2[1] && x.Index == Convert.ToInt32(item_temp2[2]));
                    }
                    else if (item_temp == "SLI")
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.ItemType == "S01");
                    }
                    else
                    {
                        iIndex = CLEDParser.List_PartItem.FindIndex(x => x.Index == Convert.ToInt32(item_temp));
                    }

                    if (iIndex > -1)
                    {
                        list_Music.Add(iIndex);
                    }
                }
            }

            // A missing Music channel keeps its previous value.
            if (iniFile.IniReadValue("list_Music", "ColorR", "") != "")
            {
                Music_R = Convert.ToByte(iniFile.IniReadValue("list_Music", "ColorR", "255"));
            }

            if (iniFile.IniReadValue("list_Music", "ColorG", "") != "")
            {
                Music_G = Convert.ToByte(iniFile.IniReadValue("list_Music", "ColorG", "0"));
            }

            if (iniFile.IniReadValue("list_Music", "ColorB", "") != "")
            {
                Music_B = Convert.ToByte(iniFile.IniReadValue("list_Music", "ColorB", "0"));
            }
            #endregion

            #region -- For AllSync parts --
            // The style index and page are restored only for a full profile load.
            if (bProfile)
            {
                // CurrentStyleIndex keeps its previous value when the key is absent. A value that
                // does not parse as an int throws.
                if (iniFile.IniReadValue("AllSyncStyleIndex", "CurrentStyleIndex", "") != "")
                {
                    CurrentStyleIndex = Convert.ToInt32(iniFile.IniReadValue("AllSyncStyleIndex", "CurrentStyleIndex", "1"));
                }

                // IsBtnChangeCombo is true only while the combo selection and ChangeStyleZone run
                // here, and it is reset to false right after.
                IsBtnChangeCombo = true;
                // Styles 5 and below are on page 0 and higher ones on page 1. For example, a saved
                // index of 6 selects page 1 and a saved index of 3 selects page 0.
                CurrentStylePage = (CurrentStyleIndex <= 5) ? 0 : 1;
                ComboBox_StylePages.SelectedIndex = (CurrentStyleIndex <= 5) ? 0 : 1;
                ChangeStyleZone();
                IsBtnChangeCombo = false;
            }
            #endregion

            // Applying runs whether or not bProfile is set, so every load ends with the sync
            // thread started again.
            ApplyProfile();
        }

        /// <summary>
        /// Walks every index in every list held by list_All and clears LEDEffect on the matching
        /// parts. It collects their Index values into List_SwitchIndex, saves the settings only
        /// after bInited is set, then restarts the sync thread after AllDelayTime.
        /// </summary>
        private void ApplyProfile()
        {
            // The string is reset so that repeated applies do not add to the previous run's
            // indices.
            List_SwitchIndex = "";
            foreach (List<int> iList in list_All)
            {
                for (int i = 0; i < iList.Count; i++)
                {
                    // Any listed part whose ItemType contains "M0" clears every "M0" part in
                    // List_PartItem, not only the listed one. Two listed M0 parts therefore add
                    // the whole M0 group's indices twice.
                    if (CLEDParser.List_PartItem[iList[i]].ItemType.IndexOf("M0") > -1)
                    {
                        foreach (PartItem item in CLEDParser.List_PartItem)
                        {
                            if (item.ItemType.IndexOf("M0") > -1)
                            {
                                item.LEDEffect = false;
                                List_SwitchIndex = List_SwitchIndex + item.Index.ToString() + ",";
                            }
                        }
                    }
                    else if (CLEDParser.List_PartItem[iList[i]].ItemType.IndexOf("V0") > -1)
                    {
                        // A part whose ItemType contains "V0" is cleared, and so are the parts
                        // stored right after it.
                        CLEDParser.List_PartItem[iList[i]].LEDEffect = false;
                        List_SwitchIndex = List_SwitchIndex + CLEDParser.List_PartItem[iList[i]].Index.ToString() + ",";
                        // When DeviceName holds more than one entry, the loop clears the next
                        // Count positions. For example, a V0 part at position 10 with three names
                        // clears positions 11, 12 and 13, so those positions must exist in the
                        // list.
                        if (CLEDParser.List_PartItem[iList[i]].DeviceName.Count > 1)
                        {
                            for (int j = 1; j <= CLEDParser.List_PartItem[iList[i]].DeviceName.Count; j++)
                            {
                                CLEDParser.List_PartItem[iList[i] + j].LEDEffect = false;
                                List_SwitchIndex = List_SwitchIndex + CLEDParser.List_PartItem[iList[i] + j].Index.ToString() + ",";
                            }
                        }
                    }
                    else
                    {
                        // Every other part type clears only the listed part itself.
                        CLEDParser.List_PartItem[iList[i]].LEDEffect = false;
                        List_SwitchIndex = List_SwitchIndex + CLEDParser.List_PartItem[iList[i]].Index.ToString() + ",";
                    }
                }
            }

            // Before bInited is set, LEDEffect flags are still cleared, but nothing is written to
            // the registry or saved.
            if (bInited)
            {
                // The trailing comma is removed before saving. For example, "3,7," becomes "3,7".
                // The save is skipped when too few characters were collected to hold an index.
                if (List_SwitchIndex.Length > 1)
                {
                    List_SwitchIndex = List_SwitchIndex.Substring(0, List_SwitchIndex.Length - 1);
                    MainData.SetRegKey("LED", "ML_UI_Switch", List_SwitchIndex, RegistryValueKind.String);
                    // SaveData runs only when switch indices were written, after the registry
                    // value has been updated.
                    CLEDParser.SaveData(true);
                }

                // The all-sync style and RGB values are written on every apply once bInited is
                // set, even when no parts were switched.
                MainData.SetRegKey("LED", "CurrentAllSyncStyleIndex", CurrentAllSyncStyleIndex.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncR", CurrentAllSyncR.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncG", CurrentAllSyncG.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentAllSyncB", CurrentAllSyncB.ToString(), RegistryValueKind.String);
                MainData.SetRegKey("LED", "CurrentPartPage", "ALL", RegistryValueKind.String);
            }

            // Thread.Sleep blocks the calling thread for AllDelayTime milliseconds before the sync
            // thread is started.
            Thread.Sleep(AllDelayTime);
            StartAllSyncThread();
        }

        public Func<object> DeviceMouseEnter()
        {
            return null;
        }

        public Func<object> DeviceMouseLeave()
        {
            return null;
        }

        public Func<object> DeviceChecked()
        {
            return null;
        }

        /// <summary>
        /// Highlights the device button under the pointer. MainData.iEnterCallBackIndex counts from
        /// the first entry of tempList, so tempList[0].Index is added to get the button's
        /// iListIndex.
        /// </summary>
        public Func<object> ImageMouseEnter()
        {
            foreach (UserControl_DeviceBTN btn in DeviceButtonArray)
            {
                // For example, with tempList[0].Index equal to 20 and a callback index of 3, the
                // button with iListIndex 23 is styled. Only the first match is styled, and no
                // match changes nothing.
                if (btn.iListIndex == MainData.iEnterCallBackIndex + tempList[0].Index)
                {
                    btn.SetMouseEnterStyle();
                    break;
                }
            }

            return null;
        }
        /// <summary>
        /// Uses the same offset rule as ImageMouseEnter, applied to the leave callback index.
        /// </summary>
        public Func<object> ImageMouseLeave()
        {
            foreach (UserControl_DeviceBTN btn in DeviceButtonArray)
            {
                if (btn.iListIndex == MainData.iLeaveCallBackIndex + tempList[0].Index)
                {
                    btn.SetMouseLeaveStyle();
                    break;
                }
            }

            return null;
        }

        /// <summary>
        /// Styles the checked button, records its absolute index as CurrentPartIndex and moves the
        /// device page combo to the page that holds it.
        /// </summary>
        public Func<object> ImageChecked()
        {
            foreach (UserControl_DeviceBTN btn in DeviceButtonArray)
            {
                if (btn.iListIndex == MainData.iCheckedCallBackIndex + tempList[0].Index)
                {
                    btn.SetCheckedStyle();
                    break;
                }
            }

            CurrentPartIndex = MainData.iCheckedCallBackIndex + tempList[0].Index;

            // The page comes from the raw callback index, counted in tens, without the tempList
            // offset. For example, callback index 13 gives page 1 whatever tempList[0].Index is.
            CurrentDevicePage = MainData.iCheckedCallBackIndex / 10;
            ComboBox_DevicePages.SelectedIndex = CurrentDevicePage;

            return null;
        }

        /// <summary>
        /// The B926 variants use the callback index directly as a child position in
        /// canB926MultiColors, with no tempList offset.
        /// </summary>
        public Func<object> ImageMouseEnterB926()
        {
            (canB926MultiColors.Children[MainData.iEnterCallBackIndex] as UserControl_DeviceBTN).SetMouseEnterStyle();

            return null;
        }

        /// <summary>
        /// Styles the child of canB926MultiColors at the leave callback index.
        /// </summary>
        public Func<object> ImageMouseLeaveB926()
        {
            (canB926MultiColors.Children[MainData.iLeaveCallBackIndex] as UserControl_DeviceBTN).SetMouseLeaveStyle();

            return null;
        }

        /// <summary>
        /// Styles the child of canB926MultiColors at the checked callback index.
        /// </summary>
        public Func<object> ImageCheckedB926()
        {
            (canB926MultiColors.Children[MainData.iCheckedCallBackIndex] as UserControl_DeviceBTN).SetCheckedStyle();

            return null;
        }

        /// <summary>
        /// Pushes the palette's current RGB into whichever multi-colour view is visible, then
        /// refreshes the animation. Nothing happens while AllSync is checked.
        /// </summary>
        public Func<object> ColorChangeCallBack()
        {
            if (AllSync.IsChecked.Value == false)
            {
                if (canMultiColors.Visibility == Visibility.Visible)
                {
                    // When palette block 4 has focus, the multi-colour canvas is disabled and no
                    // slot receives the colour.
                    if (ColorPalette.ColorBlockFocus == 4)
                    {
                        canMultiColors.IsEnabled = false;
                    }
                    else
                    {
                        canMultiColors.IsEnabled = true;
                        // When IsTextChangeEvent is set, the canvas is enabled but the slot's fill
                        // and stored value are left unchanged.
                        if (IsTextChangeEvent == false)
                        {
                            // The selected slot's rectangle and its stored bytes receive the same
                            // R, G and B, so what is shown matches what is stored.
                            listMultiColors[CurrentMultiColorsIndex].Fill = new SolidColorBrush(Color.FromRgb(ColorPalette.GetCurrentRGB[0], ColorPalette.GetCurrentRGB[1],
                            ColorPalette.GetCurrentRGB[2]));

                            Array_MultiColorValue[CurrentMultiColorsIndex][0] = ColorPalette.GetCurrentRGB[0];
                            Array_MultiColorValue[CurrentMultiColorsIndex][1] = ColorPalette.GetCurrentRGB[1];
                            Array_MultiColorValue[CurrentMultiColorsIndex][2] = ColorPalette.GetCurrentRGB[2];
                        }
                    }
                }

                if (canB926MultiColors.Visibility == Visibility.Visible)
                {
                    // Only the four B926 children at positions 0 to 3 are checked.
                    for (int i = 0; i < 4; i++)
                    {
                        if ((canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked == true)
                        {
                            Array_B926MultiColorValue[i][0] = ColorPalette.GetCurrentRGB[0];
                            Array_B926MultiColorValue[i][1] = ColorPalette.GetCurrentRGB[1];
                            Array_B926MultiColorValue[i][2] = ColorPalette.GetCurrentRGB[2];
                            // The colour goes only to the first checked child, even if more than
                            // one is checked.
                            break;
                        }
                    }
                }

                // SetAnimation is called after both views have been updated, including when
                // neither view is visible.
                SetAnimation();
            }

            return null;
        }

        public void ClearAllRect()
        {
        }

        public void SetMiddleImage(string type, string main_device)
        {
        }

        /// <summary>
        /// True hides the device-name label, select-all box, both device zones, the page buttons
        /// and the page combo. False shows them again. Visibility.Hidden keeps each control's
        /// layout space, so the surrounding layout does not shift.
        /// </summary>
        private void MiddleZoneState(bool state)
        {
            if (state)
            {
                ShowDeviceName.Visibility = Visibility.Hidden;
                CheckBox_SelectAll.Visibility = Visibility.Hidden;
                DeviceZone1.Visibility = Visibility.Hidden;
                DeviceZone2.Visibility = Visibility.Hidden;
                Button_DeviceBack.Visibility = Visibility.Hidden;
                Button_DeviceNext.Visibility = Visibility.Hidden;
                ComboBox_DevicePages.Visibility = Visibility.Hidden;
            }
            else
            {
                ShowDeviceName.Visibility = Visibility.Visible;
                CheckBox_SelectAll.Visibility = Visibility.Visible;
                DeviceZone1.Visibility = Visibility.Visible;
                DeviceZone2.Visibility = Visibility.Visible;
                Button_DeviceBack.Visibility = Visibility.Visible;
                Button_DeviceNext.Visibility = Visibility.Visible;
                ComboBox_DevicePages.Visibility = Visibility.Visible;
            }
        }

        public void SetAnimation()
        {
        }

        public void SetAnimationOn()
        {
        }

        public void SetAnimationOff()
        {
        }
    }
}
