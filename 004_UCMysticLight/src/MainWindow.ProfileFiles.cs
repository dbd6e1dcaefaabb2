/*
 * Handles the profile list's rename, new, save, delete and load actions, and writes the lighting
 * state to INI-style files through Class_INI. Each name box or button carries its row index in
 * Tag, which picks the entry in listProfiles. A profile's file is MainData.DirPath plus its
 * displayed name plus ".ML3". Loading reads that file, then rewrites ML3.cfg through SaveProfile
 * with bProfile false, so ML3.cfg gets the effect lists but not the palette or the style index.
 * SaveProfile clears the StartAllSync registry value first and sets it to "1" only when the target
 * is ML3.cfg.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using MLModule;
using Microsoft.Win32;
using System.Threading;

//Method 2: Index Function & Others

namespace UC_Mystic_Light
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : UserControl
    {

        /// <summary>
        /// Commits a rename when Return is pressed: the text is checked, the old file is moved to
        /// the new name and tempCurrentProfileName is updated. Every rejection restores the box to
        /// tempCurrentProfileName, the last accepted name, so the row and the file on disk keep
        /// matching.
        /// </summary>
        private void ProfileName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox ProfileName = sender as TextBox;
                try
                {
                    string temp;
                    // Spaces are removed only for the emptiness test. The stored name and the file
                    // name keep them, so "  " is rejected but "My Profile" is accepted as typed.
                    temp = ProfileName.Text.Replace(" ", "");
                    if (string.IsNullOrEmpty(temp))
                    {
                        MessageBox.Show(TryFindResource("StringSentenceFileIncor") as string);
                        ProfileName.Text = tempCurrentProfileName;
                        return;
                    }
                    int ProfileIndex;
                    // Tag holds the row index; it also picks listProfiles[ProfileIndex], whose
                    // text is compared with every other row below.
                    ProfileIndex = Convert.ToInt32(ProfileName.Tag);
                    bool IsNameExists = false;
                    for (int i = 0; i < listProfiles.Count; i++)
                    {
                        // The comparison is exact and case-sensitive, and it skips the row itself
                        // so an unchanged name is not a duplicate. Only names in the list are
                        // checked, not files already on disk.
                        if (i != ProfileIndex && listProfiles[i].ProfileName.Text == listProfiles[ProfileIndex].ProfileName.Text)
                        { IsNameExists = true; break; }
                    }

                    if (IsNameExists)
                    {
                        MessageBox.Show(TryFindResource("StringSentenceFileAlready") as string);
                        ProfileName.Text = tempCurrentProfileName;
                        return;
                    }


                    // A profile that was never saved has no file, so only the in-memory name
                    // changes.
                    if (System.IO.File.Exists(MainData.DirPath + tempCurrentProfileName + ".ML3"))
                    {
                        // File.Move throws if the target already exists or the name is not a valid
                        // file name. The catch then reverts the text, and tempCurrentProfileName
                        // keeps the old name.
                        System.IO.File.Move(MainData.DirPath + tempCurrentProfileName + ".ML3", MainData.DirPath + ProfileName.Text + ".ML3");
                    }
                    // Updated only after a successful move, so it keeps naming the file that is on
                    // disk.
                    tempCurrentProfileName = ProfileName.Text;


                }
                catch
                {
                    MessageBox.Show(TryFindResource("StringSentenceFileIncor") as string);
                    ProfileName.Text = tempCurrentProfileName;
                }
            }
        }

        /// <summary>
        /// Adds a row with the first free default name. With MyProfile1 and MyProfile3 in the list,
        /// j=1 is taken and j=2 is free, so the new row is MyProfile2.
        /// </summary>
        private void Button_New_Click(object sender, RoutedEventArgs e)
        {
            bool IsNameExists = false;

            int j;
            // The loop has no upper bound, but it ends within listProfiles.Count+1 tries because
            // each row can block only one value of j.
            for (j = 1; ; j++)
            {
                IsNameExists = false;
                for (int i = 0; i < listProfiles.Count; i++)
                {
                    if (listProfiles[i].ProfileName.Text == "MyProfile" + j.ToString())
                    { IsNameExists = true; break; }
                }

                if (!IsNameExists) { break; }
            }

            // Code 0 with index -1 is the add call; the delete handlers pass code 1 with the row
            // index.
            ModifyProfileList(0, "MyProfile" + j.ToString(), -1);
            ScrollViewer_Profile_Parent.ScrollToVerticalOffset(ScrollViewer_Profile_Parent.ActualHeight);
        }

        /// <summary>
        /// Writes the row's current state to its .ML3 file, after checking that the name is
        /// non-empty and unique in the list.
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            Button Save = sender as Button;
            try
            {
                int ProfileIndex;
                ProfileIndex = Convert.ToInt32(Save.Tag);
                // Only an exact empty string is rejected here; a name made only of spaces passes,
                // unlike in the rename handler.
                if (listProfiles[ProfileIndex].ProfileName.Text != "")
                {
                    bool IsNameExists = false;
                    for (int i = 0; i < listProfiles.Count; i++)
                    {
                        // Same exact, self-skipping duplicate test as the rename handler.
                        if (i != ProfileIndex && listProfiles[i].ProfileName.Text == listProfiles[ProfileIndex].ProfileName.Text)
                        { IsNameExists = true; break; }
                    }

                    if (IsNameExists)
                    {
                        MessageBox.Show(TryFindResource("StringSentenceFileAlready") as string);
                        return;
                    }

                    // Exceptions from SaveProfile are caught below without a message.
                    Directory.CreateDirectory(MainData.DirPath);
                    // bProfile defaults to true, so palette blocks and the style index are
                    // written. This name never equals "ML3.cfg", so StartAllSync is left empty
                    // after this save.
                    SaveProfile(MainData.DirPath + listProfiles[ProfileIndex].ProfileName.Text + ".ML3");
                }
                else
                    MessageBox.Show(TryFindResource("StringSentenceFileBlank") as string);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes a row. When its file exists the user must confirm, and answering No leaves both
        /// the file and the row.
        /// </summary>
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            Button Delete = sender as Button;
            try
            {
                int ProfileIndex;
                ProfileIndex = Convert.ToInt32(Delete.Tag);
                // The path uses the box's current text, not tempCurrentProfileName.
                if (File.Exists(MainData.DirPath + listProfiles[ProfileIndex].ProfileName.Text + ".ML3"))
                {
                    if (MessageBox.Show(TryFindResource("StringSentenceFileDeleteCheck") as string, "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The file is deleted before the row is removed. If File.Delete throws,
                        // the row stays and the catch shows the not-exists message.
                        File.Delete(MainData.DirPath + listProfiles[ProfileIndex].ProfileName.Text + ".ML3");
                        ModifyProfileList(1, listProfiles[ProfileIndex].ProfileName.Text, ProfileIndex);
                    }
                }
                else
                {
                    MessageBox.Show(TryFindResource("StringSentenceFileNotExists") as string);
                    // A row with no file is removed without confirmation, after the message.
                    ModifyProfileList(1, listProfiles[ProfileIndex].ProfileName.Text, ProfileIndex);
                }
            }
            catch
            {
                MessageBox.Show(TryFindResource("StringSentenceFileNotExists") as string);
            }
        }

        /// <summary>
        /// Applies a saved profile, then records the resulting state in ML3.cfg.
        /// </summary>
        private void Button_Load_Click(object sender, RoutedEventArgs e)
        {
            Button Load = sender as Button;
            try
            {
                int ProfileIndex;
                ProfileIndex = Convert.ToInt32(Load.Tag);
                if (File.Exists(MainData.DirPath + listProfiles[ProfileIndex].ProfileName.Text + ".ML3"))
                {
                    LoadProfile(MainData.DirPath + listProfiles[ProfileIndex].ProfileName.Text + ".ML3", true);
                    // bProfile false skips the palette and the style index. Because the name is
                    // exactly "ML3.cfg", this call also sets StartAllSync to "1" and waits for
                    // AllDelayTime.
                    SaveProfile("ML3.cfg", false);
                }
                else
                    MessageBox.Show(TryFindResource("StringSentenceFileNotExists") as string);
            }
            catch
            {
                MessageBox.Show(TryFindResource("StringSentenceFileNotExists") as string);
            }
        }

        /// <summary>
        /// Serialises each effect list, and the colors of some effects, into one INI section per
        /// effect. bProfile true also writes the ColorPalette section and the AllSyncStyleIndex
        /// section.
        /// </summary>
        public void SaveProfile(string filename,bool bProfile = true)
        {
            // filename is passed as given. Callers pass a profile as MainData.DirPath plus its
            // name with the .ML3 extension, or the bare ML3.cfg.
            Class_INI Profiles = new Class_INI(filename);
            // StartAllSync is cleared before writing and set back to "1" only at the end of an
            // ML3.cfg save. After any other save it stays empty, and it also stays empty if
            // writing throws.
            MainData.SetRegKey("LED", "StartAllSync"
                , "", RegistryValueKind.String);
            if (bProfile)
            {
                //ColorPalette Settings
                bool NotReplaceDefaultColor = ColorPalette.Array_PathBlock[0].IsEnabled;
                // Saved so the focus can be put back after the loop walks blocks 0 to 3.
                int CurrentFocus = ColorPalette.ColorBlockFocus;
                // Captured from the text boxes before the loop moves the focus. A box that does
                // not hold 0-255, such as "300", counts as 0.
                byte[] CurrentRGB = ColorPalette.GetCurrentRGB;
                Profiles.IniWriteValue("ColorPalette", "Current_R", ColorPalette.GetCurrentRGB[0].ToString()); //R
                Profiles.IniWriteValue("ColorPalette", "Current_G", ColorPalette.GetCurrentRGB[1].ToString()); //G
                Profiles.IniWriteValue("ColorPalette", "Current_B", ColorPalette.GetCurrentRGB[2].ToString()); //B

                // Rebuilt on each save. It holds the four block colors read through the focus
                // changes and is passed to InitBlockColor below.
                Array_ColorBlock = new byte[4][];
                for (int i = 0; i < 4; i++)
                {
                    // GetCurrentRGB reports the focused block, so moving the focus is how each
                    // block's color is read.
                    ColorPalette.ColorBlockFocus = i;
                    Profiles.IniWriteValue("ColorPalette", "Block" + i.ToString() + "_R", ColorPalette.GetCurrentRGB[0].ToString());
                    Profiles.IniWriteValue("ColorPalette", "Block" + i.ToString() + "_G", ColorPalette.GetCurrentRGB[1].ToString());
                    Profiles.IniWriteValue("ColorPalette", "Block" + i.ToString() + "_B", ColorPalette.GetCurrentRGB[2].ToString());
                    Array_ColorBlock[i] = new byte[3] { ColorPalette.GetCurrentRGB[0], ColorPalette.GetCurrentRGB[1], ColorPalette.GetCurrentRGB[2] };
                }

                //註:不知道為什麼不做這段，INIT部分會不正確
                ColorPalette.InitBlockColor(Array_ColorBlock, CurrentRGB);
                // Applies the enabled state read from Array_PathBlock[0] before the loop.
                ColorPalette.IsEnabled = NotReplaceDefaultColor;
                ColorPalette.SetSelectionEnable(4, false);
                // The focus and the three text boxes are restored from the values captured before
                // the loop, so the palette shows the same current color as before the save.
                ColorPalette.ColorBlockFocus = CurrentFocus;
                ColorPalette.Text_ColorR.Text = CurrentRGB[0].ToString();
                ColorPalette.Text_ColorG.Text = CurrentRGB[1].ToString();
                ColorPalette.Text_ColorB.Text = CurrentRGB[2].ToString();
            }

            // Each effect section below gets a ListString built from its list. The list's entries
            // are indexes into CLEDParser.List_PartItem, and the parts are joined by commas.
            string SendDataString = "";

            //Off======================================================
            for (int i = 0; i < list_Off.Count; i++)
            {
                // "V" is tested before "S01", so an ItemType containing both gets the V form. V
                // items write MainDevice|ExtendParameter1[1], S01 items all write the literal SLI,
                // and the rest write MainDevice alone. Example: a plain item "A" followed by a V
                // item "B" whose ExtendParameter1[1] is 2 builds "A,B|2,".
                if (CLEDParser.List_PartItem[list_Off[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Off[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Off[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Off[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Off[i]].MainDevice + ",";
            }
            // Drops the trailing comma, so "A,B|2," becomes "A,B|2". An empty list writes an empty
            // ListString.
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Off", "ListString", SendDataString);

            //No Animation===============================================
            SendDataString = "";
            for (int i = 0; i < list_NoAnimation.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_NoAnimation[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_NoAnimation[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_NoAnimation[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_NoAnimation[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_NoAnimation[i]].MainDevice + ",";

            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_NoAnimation", "ListString", SendDataString);
            // NoAnimation, Breathing, Flashing, Marquee and Music also store an R, G, B color.
            // Rainbow, ColorShift, Lapped and Sequence store only their list.
            Profiles.IniWriteValue("list_NoAnimation", "ColorR", NoAnimation_R.ToString());
            Profiles.IniWriteValue("list_NoAnimation", "ColorG", NoAnimation_G.ToString());
            Profiles.IniWriteValue("list_NoAnimation", "ColorB", NoAnimation_B.ToString());


            //Breathing===============================================
            SendDataString = "";
            for (int i = 0; i < list_Breathing.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Breathing[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Breathing[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Breathing[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Breathing[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Breathing[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Breathing", "ListString", SendDataString);
            Profiles.IniWriteValue("list_Breathing", "ColorR", Breathing_R.ToString());
            Profiles.IniWriteValue("list_Breathing", "ColorG", Breathing_G.ToString());
            Profiles.IniWriteValue("list_Breathing", "ColorB", Breathing_B.ToString());


            //Flashing===============================================
            SendDataString = "";
            for (int i = 0; i < list_Flashing.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Flashing[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Flashing[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Flashing[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Flashing[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Flashing[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Flashing", "ListString", SendDataString);
            Profiles.IniWriteValue("list_Flashing", "ColorR", Flashing_R.ToString());
            Profiles.IniWriteValue("list_Flashing", "ColorG", Flashing_G.ToString());
            Profiles.IniWriteValue("list_Flashing", "ColorB", Flashing_B.ToString());


            //Marquee===============================================
            SendDataString = "";
            for (int i = 0; i < list_Marquee.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Marquee[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Marquee[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Marquee[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Marquee[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Marquee[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Marquee", "ListString", SendDataString);
            Profiles.IniWriteValue("list_Marquee", "ColorR", Marquee_R.ToString());
            Profiles.IniWriteValue("list_Marquee", "ColorG", Marquee_G.ToString());
            Profiles.IniWriteValue("list_Marquee", "ColorB", Marquee_B.ToString());


            //Rainbow===============================================
            SendDataString = "";
            for (int i = 0; i < list_Rainbow.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Rainbow[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Rainbow[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Rainbow[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Rainbow[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Rainbow[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            // Rainbow writes no color keys.
            Profiles.IniWriteValue("list_Rainbow", "ListString", SendDataString);

            //ColorShift===============================================
            SendDataString = "";
            for (int i = 0; i < list_ColorShift.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_ColorShift[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_ColorShift[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_ColorShift[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_ColorShift[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_ColorShift[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_ColorShift", "ListString", SendDataString);

            //Lapped===============================================
            SendDataString = "";
            for (int i = 0; i < list_Lapped.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Lapped[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Lapped[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Lapped[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Lapped[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Lapped[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Lapped", "ListString", SendDataString);

            //Sequence===============================================
            SendDataString = "";
            for (int i = 0; i < list_Sequence.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Sequence[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Sequence[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Sequence[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Sequence[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Sequence[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Sequence", "ListString", SendDataString);

            //Music===============================================
            SendDataString = "";
            for (int i = 0; i < list_Music.Count; i++)
            {
                if (CLEDParser.List_PartItem[list_Music[i]].ItemType.IndexOf("V") > -1)
                    SendDataString += CLEDParser.List_PartItem[list_Music[i]].MainDevice + "|" + CLEDParser.List_PartItem[list_Music[i]].ExtendParameter1[1].ToString() + ",";
                else if (CLEDParser.List_PartItem[list_Music[i]].ItemType.IndexOf("S01") > -1)
                    SendDataString += "SLI,";
                else
                    SendDataString += CLEDParser.List_PartItem[list_Music[i]].MainDevice + ",";
            }
            if (SendDataString != "") SendDataString = SendDataString.Substring(0, SendDataString.Length - 1);
            Profiles.IniWriteValue("list_Music", "ListString", SendDataString);
            Profiles.IniWriteValue("list_Music", "ColorR", Music_R.ToString());
            Profiles.IniWriteValue("list_Music", "ColorG", Music_G.ToString());
            Profiles.IniWriteValue("list_Music", "ColorB", Music_B.ToString());

            
                
            // Only profile saves record the style index; this call writes no style index to
            // ML3.cfg.
            if(bProfile)Profiles.IniWriteValue("AllSyncStyleIndex", "CurrentStyleIndex", CurrentStyleIndex.ToString());

            // The match is an exact string match, so only the bare "ML3.cfg" triggers this; a full
            // path ending in ML3.cfg does not.
            if (filename=="ML3.cfg")
            {
                MainData.SetRegKey("LED", "StartAllSync"
                    , "1", RegistryValueKind.String);
                // Blocks the calling thread for AllDelayTime after the flag is set; for the Load
                // button, that is the UI thread.
                Thread.Sleep(AllDelayTime);
            }
        }
    }
}
