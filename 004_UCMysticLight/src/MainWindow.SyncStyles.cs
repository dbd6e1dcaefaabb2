/*
 * Assigns device indexes to LED styles and drives the page's button row and tab panels. RunStyles
 * parses a comma-separated list of device indexes and clears the per-style registry values under
 * "LED". It then moves the indexes into the one chosen style list through ChangeAllLists, stores
 * the style's color and a thread start delegate, and saves the profile. Each
 * IlluminationMonitor_Style method polls its own registry value: the static styles apply once and
 * return, and the animated ones keep applying "index,r,g,b" values while their list is non-empty.
 * The remaining methods build and scroll the row of sync buttons, switch tab panels and post JSON
 * commands to a local SDK service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MLModule;
using UC_Mystic_Light.UC_TabPages;
using Microsoft.Win32;

namespace UC_Mystic_Light
{
    public partial class MainWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Posts the light object that belongs to a loader key to that key's profile endpoint on
        /// the local SDK service.
        /// </summary>
        public void PostLightObj(string token)
        {
            // Stays -1 when no loader key matches, so an unknown token posts nothing.
            int iPostToken = -1;
            // A linear scan over loader entries; if several entries matched, the position of the
            // last one would be used.
            for (int index = 0; index < MainData.loader.Count; index++)
            {
                if (token == MainData.loader.ElementAt(index).Key)
                {
                    iPostToken = index;
                }
            }

            // The position found in MainData.loader is used directly as an index into
            // lightobjEx_list, so the two collections must hold entries in the same order.
            if (iPostToken > -1)
            {
                string urlRequest = "http://localhost:1462/sdk/" + token + "/profile";
                WebClient.WebRequestPost(urlRequest, JavaScriptSerialize(MainData.lightobjEx_list[iPostToken]));
            }
        }

        /// <summary>
        /// infos is a comma-separated list of device indexes, for example "0,2,5", and style_index
        /// is cast to AllSyncStyle; r, g and b are kept only by the styles whose case stores them.
        /// </summary>
        private void RunStyles(string infos, int style_index, byte r, byte g, byte b)
        {
            // Each piece must be a whole number: an empty piece, as in "1,,2", or text makes
            // Convert.ToInt32 throw a FormatException before any state below is touched.
            string[] strSplit = infos.Split(new char[] { ',' });
            List<int> list = new List<int>();
            for (int i = 0; i < strSplit.Length; i++)
            {
                list.Add(Convert.ToInt32(strSplit[i]));
            }
            // StopAllSyncThread runs before any list or registry value changes, and
            // StartAllSyncThread runs only after the lists, colors and profile are updated.
            StopAllSyncThread();

            // Every style's registry value is emptied, so each monitor method, which polls only
            // its own value, sees an empty string until something writes it again.
            MainData.SetRegKey("LED", "StyleNoAnimation", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleOff", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleRainbow", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleBreathing", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleFlashing", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleMarquee", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleColorShift", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleLapped", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleSequence", "", RegistryValueKind.String);
            MainData.SetRegKey("LED", "StyleMusic", "", RegistryValueKind.String);

            // Moves the parsed indexes into the chosen style's list and takes them out of the
            // others before any device call below.
            ChangeAllLists(list, style_index);
            foreach (int index in list)
            {
                // Each selected device is passed to SetDevicePathLED with 0, 0, 0 before the new
                // style's thread start is assigned.
                SetDevicePathLED(index, 0, 0, 0);
            }
            // A number with no case still changes the lists and saves the profile, but assigns no
            // thread start.
            switch ((AllSyncStyle)style_index)
            {
                // Each case stores the monitor method that StartAllSyncThread can use for this
                // style; cases that keep a color copy r, g and b into that style's own fields
                // first.
                case AllSyncStyle.Off:
                    ThreadStart_TimerSyncOff = IlluminationMonitor_StyleOff;
                    break;
                case AllSyncStyle.NoAnimation:
                    NoAnimation_R = r;
                    NoAnimation_G = g;
                    NoAnimation_B = b;
                    ThreadStart_TimerSyncNoAnimation = IlluminationMonitor_StyleNoAnimation;
                    break;
                case AllSyncStyle.Breathing:
                    Breathing_R = r;
                    Breathing_G = g;
                    Breathing_B = b;
                    ThreadStart_TimerSyncBreathing = IlluminationMonitor_StyleBreathing;
                    break;
                case AllSyncStyle.Flashing:
                    Flashing_R = r;
                    Flashing_G = g;
                    Flashing_B = b;
                    ThreadStart_TimerSyncFlashing = IlluminationMonitor_StyleFlashing;
                    break;
                case AllSyncStyle.Marquee:
                    Marquee_R = r;
                    Marquee_G = g;
                    Marquee_B = b;
                    ThreadStart_TimerSyncMarquee = IlluminationMonitor_StyleMarquee;
                    break;
                case AllSyncStyle.ColorShift:
                    ThreadStart_TimerSyncColorShift = IlluminationMonitor_StyleColorShift;
                    break;
                case AllSyncStyle.Lapped:
                    ThreadStart_TimerSyncLapped = IlluminationMonitor_StyleLapped;
                    break;
                case AllSyncStyle.Sequence:
                    ThreadStart_TimerSyncSequence = IlluminationMonitor_StyleSequence;
                    break;
                case AllSyncStyle.Music:
                    Music_R = r;
                    Music_G = g;
                    Music_B = b;
                    ThreadStart_TimerSyncMusic = IlluminationMonitor_StyleMusic;
                    break;
                case AllSyncStyle.Rainbow:
                    ThreadStart_TimerSyncRainbow = IlluminationMonitor_StyleRainbow;
                    break;
            }
            // Called after ChangeAllLists and the color fields are updated, so the saved profile
            // is written from the new assignment.
            SaveProfile("ML3.cfg", false);
            StartAllSyncThread();
        }
        /// <summary>
        /// Makes the chosen style's list equal to indexs and removes those indexes from every other
        /// style list; a style_index that matches no style removes them from all ten lists.
        /// </summary>
        private void ChangeAllLists(List<int> indexs, int style_index)
        {
            // Example: with list_Breathing [7], list_Flashing [1, 3, 4], indexs [3, 5] and the
            // Breathing style, list_Breathing becomes [3, 5] and list_Flashing becomes [1, 4].
            // Index 7 is then in no list.
            if (style_index == (int)AllSyncStyle.Breathing)
            {
                // The target list is cleared, not merged, so earlier members that are not in
                // indexs drop out of it; the values are copied one by one, so later changes to
                // indexs do not reach this list.
                list_Breathing.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Breathing.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    // Only the first matching entry is removed for each index because of the
                    // break, so a value listed twice in one list keeps one copy.
                    for (int j = 0; j < list_Breathing.Count; j++)
                    {
                        if (index == list_Breathing[j])
                        {
                            list_Breathing.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            // Same replace-or-remove step, applied to the flashing list.
            if (style_index == (int)AllSyncStyle.Flashing)
            {
                list_Flashing.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Flashing.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Flashing.Count; j++)
                    {
                        if (index == list_Flashing[j])
                        {
                            list_Flashing.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            // Same step for the marquee list, and in the blocks below for the remaining seven
            // lists; a new style needs its own block here or its indexes are never removed from
            // it.
            if (style_index == (int)AllSyncStyle.Marquee)
            {
                list_Marquee.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Marquee.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Marquee.Count; j++)
                    {
                        if (index == list_Marquee[j])
                        {
                            list_Marquee.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            if (style_index == (int)AllSyncStyle.ColorShift)
            {
                list_ColorShift.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_ColorShift.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_ColorShift.Count; j++)
                    {
                        if (index == list_ColorShift[j])
                        {
                            list_ColorShift.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            if (style_index == (int)AllSyncStyle.Lapped)
            {
                list_Lapped.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Lapped.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Lapped.Count; j++)
                    {
                        if (index == list_Lapped[j])
                        {
                            list_Lapped.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            if (style_index == (int)AllSyncStyle.Sequence)
            {
                list_Sequence.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Sequence.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Sequence.Count; j++)
                    {
                        if (index == list_Sequence[j])
                        {
                            list_Sequence.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            // The Off list follows the same rule, so devices switched off leave every animated
            // list.
            if (style_index == (int)AllSyncStyle.Off)
            {
                list_Off.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Off.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Off.Count; j++)
                    {
                        if (index == list_Off[j])
                        {
                            list_Off.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            if (style_index == (int)AllSyncStyle.NoAnimation)
            {
                list_NoAnimation.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_NoAnimation.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_NoAnimation.Count; j++)
                    {
                        if (index == list_NoAnimation[j])
                        {
                            list_NoAnimation.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            if (style_index == (int)AllSyncStyle.Rainbow)
            {
                list_Rainbow.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Rainbow.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Rainbow.Count; j++)
                    {
                        if (index == list_Rainbow[j])
                        {
                            list_Rainbow.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            if (style_index == (int)AllSyncStyle.Music)
            {
                list_Music.Clear();
                for (int j = 0; j < indexs.Count; j++)
                {
                    list_Music.Add(indexs[j]);
                }
            }
            else
            {
                foreach (int index in indexs)
                {
                    for (int j = 0; j < list_Music.Count; j++)
                    {
                        if (index == list_Music[j])
                        {
                            list_Music.RemoveAt(j);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Renumbers the stored indexes after the device at position index is removed, shifting
        /// every higher index down by one in each of the ten style lists.
        /// </summary>
        private void ChangeAllLists(int index)
        {
            // Example: index 2 with list_Breathing [1, 3, 5] gives [1, 2, 4]; an entry equal to
            // index is left unchanged by this method.
            for (int j = 0; j < list_Breathing.Count; j++)
            {
                if (index < list_Breathing[j])
                {
                    list_Breathing[j]--;
                }
            }
            for (int j = 0; j < list_Flashing.Count; j++)
            {
                if (index < list_Flashing[j])
                {
                    list_Flashing[j]--;
                }
            }
            for (int j = 0; j < list_Marquee.Count; j++)
            {
                if (index < list_Marquee[j])
                {
                    list_Marquee[j]--;
                }
            }
            for (int j = 0; j < list_ColorShift.Count; j++)
            {
                if (index < list_ColorShift[j])
                {
                    list_ColorShift[j]--;
                }
            }
            for (int j = 0; j < list_Lapped.Count; j++)
            {
                if (index < list_Lapped[j])
                {
                    list_Lapped[j]--;
                }
            }
            for (int j = 0; j < list_Sequence.Count; j++)
            {
                if (index < list_Sequence[j])
                {
                    list_Sequence[j]--;
                }
            }
            for (int j = 0; j < list_Off.Count; j++)
            {
                if (index < list_Off[j])
                {
                    list_Off[j]--;
                }
            }
            for (int j = 0; j < list_NoAnimation.Count; j++)
            {
                if (index < list_NoAnimation[j])
                {
                    list_NoAnimation[j]--;
                }
            }
            for (int j = 0; j < list_Rainbow.Count; j++)
            {
                if (index < list_Rainbow[j])
                {
                    list_Rainbow[j]--;
                }
            }
            for (int j = 0; j < list_Music.Count; j++)
            {
                if (index < list_Music[j])
                {
                    list_Music[j]--;
                }
            }
        }
        private void StopAllSyncThread()
        {
        }
        private void StartAllSyncThread()
        {
        }
        private void SetDevicePathLED(int index, byte r, byte g, byte b)
        {
        }

        private void SetDevicePathRainbow(int index, bool bStart)
        {
        }
        
        /// <summary>
        /// Waits in 1 ms steps until the "StyleNoAnimation" registry value is non-empty, then
        /// passes the stored NoAnimation color for each index in list_NoAnimation once and returns;
        /// it keeps polling as long as the value stays empty.
        /// </summary>
        public void IlluminationMonitor_StyleNoAnimation()
        {
            int SleepTime = 1;
            while (true)
            {
                string regKey = MainData.GetRegKey("LED", "StyleNoAnimation");
                if (regKey != "")
                {
                    foreach (int index in list_NoAnimation)
                    {
                        SetDevicePathLED(index, NoAnimation_R, NoAnimation_G, NoAnimation_B);
                    }
                    return;
                }
                Thread.Sleep(SleepTime);
            }
        }
        /// <summary>
        /// Same wait as the no-animation monitor on "StyleOff", then passes 0, 0, 0 for each device
        /// in list_Off once and returns.
        /// </summary>
        public void IlluminationMonitor_StyleOff()
        {
            int SleepTime = 1;
            while (true)
            {
                string regKey = MainData.GetRegKey("LED", "StyleOff");
                if (regKey != "")
                {
                    foreach (int index in list_Off)
                    {
                        SetDevicePathLED(index, 0, 0, 0);
                    }
                    return;
                }
                Thread.Sleep(SleepTime);
            }
        }
        /// <summary>
        /// Waits for the "StyleRainbow" value, then calls SetDevicePathRainbow with index 0 and
        /// false before calling it with true for each index in list_Rainbow, and returns.
        /// </summary>
        public void IlluminationMonitor_StyleRainbow()
        {
            int SleepTime = 1;
            while (true)
            {
                string regKey = MainData.GetRegKey("LED", "StyleRainbow");
                if (regKey != "")
                {
                    SetDevicePathRainbow(0, false);
                    foreach (int index in list_Rainbow)
                    {
                        SetDevicePathRainbow(index, true);
                    }
                    return;
                }
                Thread.Sleep(SleepTime);
            }
        }
        /// <summary>
        /// Runs for as long as list_Breathing has entries, so ChangeAllLists moving every breathing
        /// device to another style ends the loop.
        /// </summary>
        public void IlluminationMonitor_StyleBreathing()
        {
            int SleepTime = 1;
            while (list_Breathing.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleBreathing");
                if (!(regKey == ""))
                {
                    // The registry value must read "index,r,g,b", for example "3,255,0,128", which
                    // gives SetDevicePathLED(3, 255, 0, 128). Fewer than four fields throws
                    // IndexOutOfRangeException, a color above 255 makes Convert.ToByte throw
                    // OverflowException, and fields past the fourth are ignored.
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        /// <summary>
        /// Same loop as the breathing monitor, bound to list_Flashing and the "StyleFlashing"
        /// value.
        /// </summary>
        public void IlluminationMonitor_StyleFlashing()
        {
            int SleepTime = 1;
            while (list_Flashing.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleFlashing");
                if (!(regKey == ""))
                {
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        /// <summary>
        /// Same loop, bound to list_Marquee and the "StyleMarquee" value.
        /// </summary>
        public void IlluminationMonitor_StyleMarquee()
        {
            int SleepTime = 1;
            while (list_Marquee.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleMarquee");
                if (!(regKey == ""))
                {
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        /// <summary>
        /// Same loop, bound to list_ColorShift and the "StyleColorShift" value.
        /// </summary>
        public void IlluminationMonitor_StyleColorShift()
        {
            int SleepTime = 1;
            while (list_ColorShift.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleColorShift");
                if (!(regKey == ""))
                {
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        /// <summary>
        /// Same loop, bound to list_Lapped and the "StyleLapped" value.
        /// </summary>
        public void IlluminationMonitor_StyleLapped()
        {
            int SleepTime = 1;
            while (list_Lapped.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleLapped");
                if (!(regKey == ""))
                {
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        /// <summary>
        /// Same loop, bound to list_Sequence and the "StyleSequence" value.
        /// </summary>
        public void IlluminationMonitor_StyleSequence()
        {
            int SleepTime = 1;
            while (list_Sequence.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleSequence");
                if (!(regKey == ""))
                {
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        /// <summary>
        /// Same loop, bound to list_Music and the "StyleMusic" value; the index and color come only
        /// from the registry value.
        /// </summary>
        public void IlluminationMonitor_StyleMusic()
        {
            int SleepTime = 1;
            while (list_Music.Count > 0)
            {
                string regKey = MainData.GetRegKey("LED", "StyleMusic");
                if (!(regKey == ""))
                {
                    string[] array = regKey.Split(new char[]
                    {
                        ','
                    });

                    SetDevicePathLED(System.Convert.ToInt32(array[0]), System.Convert.ToByte(array[1]), System.Convert.ToByte(array[2]), System.Convert.ToByte(array[3]));
                    Thread.Sleep(SleepTime);
                }
            }
        }
        
        /// <summary>
        /// Builds a sync button for each non-empty name, then blanks every name after position
        /// index so a later call builds only buttons up to index.
        /// </summary>
        public void InitialFunctionStackBtnArray(int index)
        {
            string temp = "";
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                // Pads StackButtonNameArray with empty names until it is as long as
                // StackButtonArray, so the indexing below stays in range.
                if (i >= StackButtonNameArray.Count)
                {
                    StackButtonNameArray.Add("");
                }
                if (StackButtonNameArray[i] != "")
                {
                    // A name needs at least two '|' characters. For "a|b|c", temp is "b|c" and the
                    // button Name becomes the style string followed by "b". With fewer separators,
                    // Substring throws ArgumentOutOfRangeException.
                    temp = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);
                    StackButtonArray[i] = new UserControl_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                    StackButtonArray[i].Width = 179;
                    StackButtonArray[i].stack_button.Click += stack_button_Click;
                    StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += stack_button_PreviewMouseLeftButtonDown;
                    StackButtonArray[i].Name = StringStyleArray[i] + temp.Substring(0, temp.IndexOf("|"));
                    // Only the button at position 1 gets the sync check handlers that SetModePage
                    // and stack_button_Click rely on.
                    if (i == 1)
                    {
                        StackButtonArray[i].SyncCheck.Checked += SyncCheck_Checked;
                        StackButtonArray[i].SyncCheck.Unchecked += SyncCheck_Unchecked;
                    }
                }
                // Blanking happens after this position's button is built, so the current pass
                // still creates buttons past index; an entry with an empty name keeps whatever
                // button was already in StackButtonArray.
                if (i > index)
                {
                    if (i >= StackButtonNameArray.Count)
                    {
                        StackButtonNameArray.Add("");
                    }
                    else
                    {
                        StackButtonNameArray[i] = "";
                    }
                }
            }
        }
        public void ModifyButtonArray(int EditType, string btnName, string btnStyle)
        {

        }
        /// <summary>
        /// Refills the button row with each non-null entry of NewButtonArray whose ButtonStyle is
        /// non-empty; NewButtonArray must be at least as long as StackButtonArray.
        /// </summary>
        public void ChangeZone(int iShow, UserControl_SyncBTN[] NewButtonArray)
        {
            SYNCZone.Children.Clear();
            int point_left = 6;
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (NewButtonArray[i] != null)
                {
                    if (NewButtonArray[i].ButtonStyle != "")
                    {
                        NewButtonArray[i].Margin = new Thickness(point_left, 0, 0, 0);
                        SYNCZone.Children.Add(NewButtonArray[i]);
                    }
                }
            }
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (NewButtonArray[i] != null)
                {
                    if (NewButtonArray[i].ButtonStyle != "")
                    {
                        // iShow equal to 1 hides every sync check box and the separator line, and
                        // the two scroll buttons appear only when iShow is above 7.
                        NewButtonArray[i].SyncCheck.Visibility = ((iShow == 1) ? Visibility.Hidden : Visibility.Visible);
                    }
                }
            }
            ImgLine.Visibility = ((iShow == 1) ? Visibility.Hidden : Visibility.Visible);
            Button_SyncLeft.Visibility = (iShow > 7) ? Visibility.Visible : Visibility.Hidden;
            Button_SyncRight.Visibility = (iShow > 7) ? Visibility.Visible : Visibility.Hidden;
            // The zone is sized from IconCount in 185-pixel steps. For example, IconCount 8 gives
            // 9 * 185 - 35 = 1630.
            SYNCZone.Width = ((IconCount + 1) * (185) - 35);
            // Resets the horizontal scroll to the start while keeping the current top margin.
            SYNCZone.Margin = new Thickness(0, SYNCZone.Margin.Top, 0, 0);
        }

        /// <summary>
        /// Scrolls one 185-pixel step back, only while the left margin would stay at or below 0, so
        /// the first button never moves right of its start.
        /// </summary>
        private void Button_SyncLeft_Click(object sender, RoutedEventArgs e)
        {
            Thickness zonemargin = SYNCZone.Margin;
            if ((zonemargin.Left + 185) <= 0)
            {
                SYNCZone.Margin = new Thickness(SYNCZone.Margin.Left + 185, SYNCZone.Margin.Top, 0, 0);
            }
        }

        /// <summary>
        /// Scrolls one step forward down to a limit of (IconCount - 7) * -185. With IconCount 10,
        /// the limit is -555, reached after three clicks from 0.
        /// </summary>
        private void Button_SyncRight_Click(object sender, RoutedEventArgs e)
        {
            Thickness zonemargin = SYNCZone.Margin;
            if ((zonemargin.Left - 185) >= ((IconCount - 7) * -(185)))
            {
                SYNCZone.Margin = new Thickness(SYNCZone.Margin.Left - 185, SYNCZone.Margin.Top, 0, 0);
            }
        }

        private void stack_button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
        /// <summary>
        /// IsStackBtn stays true for the whole SetModePage call, so SyncCheck_Unchecked, raised
        /// when SetModePage clears the sync check, does not check it again.
        /// </summary>
        private void stack_button_Click(object sender, RoutedEventArgs e)
        {
            IsStackBtn = true;
            ToggleButton toggBtn = sender as ToggleButton;
            SetModePage(toggBtn);
            IsStackBtn = false;
        }
        /// <summary>
        /// Checks tBtn, unchecks the other stack buttons, clears the sync check of button 1, and
        /// opens the page named by the first Tag field.
        /// </summary>
        public void SetModePage(ToggleButton tBtn)
        {
            tBtn.IsChecked = true;
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonArray[i] != null)
                {
                    // Tag values are compared as objects, so with reference equality; a different
                    // tag object holding the same text still unchecks its button.
                    if (StackButtonArray[i].stack_button.Tag != tBtn.Tag)
                    {
                        StackButtonArray[i].stack_button.IsChecked = false;
                    }
                    if (i == 1)
                    {
                        StackButtonArray[i].SyncCheck.IsChecked = false;
                    }
                }
            }
            // The tag needs at least four '|'-separated fields with the third and fourth numeric,
            // for example "Style_Button_GameMode|x|0|3"; otherwise the conversions throw.
            string[] strSplit = tBtn.Tag.ToString().Split('|');
            CurrentPartStartIndex = Convert.ToInt32(strSplit[2]);
            Convert.ToInt32(strSplit[3]);
            CurrentPartTag = tBtn.Tag.ToString();

            // SetTabPage then sets ShowDeviceName.Content again for both of these keys, so the
            // label that is shown comes from SetTabPage.
            switch (strSplit[0].ToString())
            {
                case "Style_Button_GameMode":
                    ShowDeviceName.Content = "Ambient Link";
                    break;
                case "Style_Button_AmbiMode":
                    ShowDeviceName.Content = "Ambient Link";
                    break;
            }
            SetTabPage(strSplit[0].ToString());
        }

        /// <summary>
        /// Resets the ambient panel only if it has been created, then posts the SDK enable setting
        /// and a command selecting mode 0.
        /// </summary>
        private void AllSwitchSyncCheck_Checked(object sender, RoutedEventArgs e)
        {
            if (Panel_AmbiMode != null)
            {
                Panel_AmbiMode.ResetState();
            }
            WebClient.WebRequestPost("http://localhost:1462/sdk/setting", "{\"isenablesdk\":true}");
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"imode_select\":0}");
        }

        private void AllSwitchSyncCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            // Posts the SDK disable setting, then the calling thread sleeps for 200 ms.
            WebClient.WebRequestPost("http://localhost:1462/sdk/setting", "{\"isenablesdk\":false}");
            Thread.Sleep(200);
        }

        /// <summary>
        /// Ticking the sync check unchecks every stack button and shows the ambient link page.
        /// </summary>
        private void SyncCheck_Checked(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonArray[i] != null)
                {
                    StackButtonArray[i].stack_button.IsChecked = false;
                }
            }
            SetTabPage("Style_Button_AmbiConnect");
        }
        /// <summary>
        /// When the change does not come from a stack button click, the box is checked again, so
        /// the user cannot clear it directly.
        /// </summary>
        private void SyncCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            if (IsStackBtn == false)
            {
                checkbox.IsChecked = true;
            }
        }

        /// <summary>
        /// Resets the label position and hides the optional zones and the Apply button, then shows
        /// one panel; each panel is created on first use and reused after that.
        /// </summary>
        public void SetTabPage(string type)
        {
            Canvas_TabPanel.Children.Clear();
            ShowDeviceName.Margin = new Thickness(773, 361, 0, 0);
            canProfileZone.Visibility = Visibility.Hidden;
            canAmbiModeSwitchZone.Visibility = Visibility.Hidden;
            canBrightness.Visibility = Visibility.Hidden;
            canGameEvents.Visibility = Visibility.Hidden;
            Button_Apply.Visibility = Visibility.Hidden;
            switch (type)
            {
                case "Style_Button_GameMode":
                    ShowDeviceName.Content = "";
                    if (Panel_GameMode == null)
                    {
                        Panel_GameMode = new UC_Mystic_Light.UC_TabPages.UC_Panel_GameMode();
                    }
                    Canvas_TabPanel.Children.Add(Panel_GameMode);
                    break;
                case "Style_Button_AmbiMode":
                    ShowDeviceName.Margin = new Thickness(678, 313, 0, 0);
                    ShowDeviceName.Content = "Ambient Mode";
                    canAmbiModeSwitchZone.Visibility = Visibility.Visible;
                    canBrightness.Visibility = Visibility.Visible;
                    if (Panel_AmbiMode == null)
                    {
                        Panel_AmbiMode = new UC_Mystic_Light.UC_TabPages.UC_Panel_AmbiMode();
                    }
                    Canvas_TabPanel.Children.Add(Panel_AmbiMode);
                    // IsChecked null, the indeterminate state, is not equal to false, so in that
                    // state the overlay is hidden just as when the switch is checked.
                    if (CheckBox_AmbiModeSwitch.IsChecked == false)
                    {
                        Panel_AmbiMode.rect.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Panel_AmbiMode.rect.Visibility = Visibility.Hidden;
                    }
                    break;
                case "Style_Button_AmbiConnect":
                    ShowDeviceName.Content = "Ambient Link";
                    if (Panel_AmbiConnect == null)
                    {
                        Panel_AmbiConnect = new UC_Mystic_Light.UC_TabPages.UC_Panel_AmbiConnect();
                    }
                    // initial() runs on every visit to this page, not only when the panel is first
                    // created.
                    Panel_AmbiConnect.initial();
                    Canvas_TabPanel.Children.Add(Panel_AmbiConnect);
                    break;
                // Any other type, including style keys taken from button tags, opens the game mode
                // sync panel. That panel is built with the type of its first visit and then
                // reused, even when later calls pass a different type.
                default:
                    ShowDeviceName.Margin = new Thickness(946, 361, 0, 0);
                    ShowDeviceName.Content = "Game Mode";
                    canProfileZone.Visibility = Visibility.Visible;
                    canBrightness.Visibility = Visibility.Visible;
                    canGameEvents.Visibility = Visibility.Visible;
                    Button_Apply.Visibility = Visibility.Visible;
                    if (Panel_GameModeSync == null)
                    {
                        Panel_GameModeSync = new UC_Mystic_Light.UC_TabPages.UC_Panel_GameModeSync(type);
                    }
                    Canvas_TabPanel.Children.Add(Panel_GameModeSync);
                    // Must run after Panel_GameModeSync exists, since SetGameModeStyleZone reads
                    // its iCurrentToken.
                    SetGameModeStyleZone(0);
                    break;
            }
        }

        //Tab 插件 - Game Mode
        public void SetGameModeStyleZone(int index)
        {
            // index is only stored in CurrentPartIndex; the style zone is always rebuilt at page
            // 0.
            CurrentPartIndex = index;
            StyleZone.Children.Clear();
            int tempCount = MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].event_count;
            // Counts only non-device events, which set the number of pages.
            for (int i = 0; i < MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].event_count; i++)
            {
                KeyValuePair<string, LightEventEx> keyValue = MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(i);
                if (keyValue.Value.eventtype.device == true)
                {
                    tempCount--;
                }
            }
            // Seven buttons per page, rounded up: 15 events give 3 pages, 14 give 2, and 0 give 0.
            if (tempCount % 7 == 0)
            {
                TotalStylePages = tempCount / 7;
            }
            else
            {
                TotalStylePages = tempCount / 7 + 1;
            }
            CurrentStylePage = 0;
            CurrentStyleIndex = 0;
            ComboBox_StylePages.Items.Clear();
            for (int i = 0; i < TotalStylePages; i++)
            {
                ComboBox_StylePages.Items.Add("        " + (i + 1).ToString() + " / " + TotalStylePages.ToString());
            }
            // IsBtnChangeCombo is true only while the selection is changed from code here.
            IsBtnChangeCombo = true;
            ComboBox_StylePages.SelectedIndex = CurrentStylePage;
            IsBtnChangeCombo = false;
            ShowStylePageBtn(TotalStylePages > 1);

            // A new array on each call; it must hold at least seven slots, since index_x runs from
            // 0 to 6.
            StyleButtonArray = new UserControl_StyleBTN[StyleButtonArraySize];
            int point_x = CurrentStylePage * 7;
            int index_x = 0;
            // point_x indexes all events. A device event in range leaves its slot null and is not
            // shown.
            while (point_x < (CurrentStylePage * 7 + 7))
            {
                if (point_x < MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].event_count)
                {
                    KeyValuePair<string, LightEventEx> keyValue = MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(point_x);
                    if (keyValue.Value.eventtype.device == false)
                    {
                        UserControl_StyleBTN tempStyleButton = new UserControl_StyleBTN(MainData.lightobjEx_list[Panel_GameModeSync.iCurrentToken].events.ElementAt(point_x).Value.description, point_x);
                        tempStyleButton.Height = 150;
                        tempStyleButton.Margin = new Thickness(0, 0, 0, 0);
                        tempStyleButton.StyleName.Checked += GameEventStyleName_Checked;
                        // CurrentStyleIndex is 0 here, so the event at position 0 starts checked
                        // when it is not a device event.
                        if (point_x == CurrentStyleIndex)
                        {
                            tempStyleButton.StyleName.IsChecked = true;
                        }
                        StyleZone.Children.Add(tempStyleButton);
                        StyleButtonArray[index_x] = tempStyleButton;
                    }
                }
                point_x++;
                index_x++;
            }

        }

    }

}
