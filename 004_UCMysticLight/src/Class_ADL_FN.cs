/*
 * Matches the system's graphics adapters against the configured card list in the shared
 * Class_Fun_VGA object, then drives the matched cards through the native calls in Class_ADL.
 * Init_ADL_Fn must run first. It loads the library and, for each configured card that matches an
 * enumerated adapter, records the adapter index in List_Support_Index and adds a 100-entry fan
 * table plus clock and memory profiles to parallel lists at the same position. Every later call
 * loops over List_Support_Index and uses that position to index the parallel lists and
 * Array_GraphicsInfo. Monitor refreshes Array_GraphicsInfo, which the Get_ readers use, so it must
 * run before them, and Destroy_ADL_Fn reverts clocks and unloads the library last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Threading;

namespace UC_Mystic_Light
{
    public class Class_ADL_FN
    {
        /// <summary>
        /// Shared object whose settings list and status flags this class reads and overwrites;
        /// Init_ADL_Fn replaces its List_VGA_AdapterSettings with the matched entries.
        /// </summary>
        Class_Fun_VGA Fun_VGA;
        /// <summary>
        /// Filled by Monitor and indexed by position in List_Support_Index, not by the native
        /// adapter index; null until the first Monitor call that finds supported adapters.
        /// </summary>
        public ADL_GraphicsInfo[] Array_GraphicsInfo;
        /// <summary>
        /// Adapter count from ADL_GetGPUCounts; the native adapter indexes tried are 0 to GpuCounts
        /// - 1.
        /// </summary>
        int GpuCounts;

        // First card setting
        List<int> List_FirstGPUClock = new List<int>();

        // First card setting
        List<int> List_FirstGPUMemoryClock = new List<int>();

        // VGA Support Index
        public List<int> List_Support_Index = new List<int>();

        // VGA Fan Setting
        public List<FanSetting[]> List_FanSetting = new List<FanSetting[]>();

        // VGA Clock Setting
        public List<ClockSetting> List_ClockSetting = new List<ClockSetting>();

        // VGA Memory Clock Setting
        public List<MemoryClockSetting> List_MemoryClockSetting = new List<MemoryClockSetting>();



        // Main graphics index
        public int MainAdapterIndex = -1;

        public bool bZeroFrozr = true;

        /// <summary>
        /// Destroy_ADL_Fn restores the default fan speed only when this is false.
        /// </summary>
        public bool bSetFanToDefault = true;
        /// <summary>
        /// Native index of the first supported adapter after duplicates are removed; stays -1 if no
        /// adapter matched.
        /// </summary>
        public int iFirstIndex = -1;

        #region == Class_ADL_FN ==
        public Class_ADL_FN(Class_Fun_VGA Fun_VGA)
        {
            this.Fun_VGA = Fun_VGA;
        }
        #endregion

        #region == Init_ADL_Fn ==
        /// <summary>
        /// Returns false at once if the library fails to load; otherwise returns
        /// Init_VGA_AMD_Status, which ends true only when the count call succeeded and at least one
        /// adapter was reported.
        /// </summary>
        public bool Init_ADL_Fn()
        {
            bool ADLResult = false;

            // Step1
            ADLResult = Class_ADL.ADL_Initialize();

            // On failure this returns without touching Init_VGA_AMD_Status, so the flag keeps
            // whatever value it had before.
            if (ADLResult)
            {
                Fun_VGA.Init_VGA_AMD_Status = true;
            }
            else
            {
                return false;
            }


            // Step2
            ADLResult = Class_ADL.ADL_GetGPUCounts(out GpuCounts);

            // A failed count call only clears the status; the scan below still runs on whatever
            // GpuCounts holds.
            if (ADLResult)
            {
                Fun_VGA.Init_VGA_AMD_Status = true;
            }
            else
            {
                Fun_VGA.Init_VGA_AMD_Status = false;
            }


            // Step2-1
            if (GpuCounts > 0)
            {
                ADL_GraphicsInfo graphicsInfo;
                string TargetPNP;

                // LED color number list
                List<int> Color_num_list = new List<int>();

                // VGA setting list
                List<VGA_AdapterSettings> mList_VGA_AdapterSettings = new List<VGA_AdapterSettings>();

                // Clear index list
                List_Support_Index = new List<int>();

                // A settings entry matches an adapter when the adapter's PNP string starts with
                // the given prefix and equals the entry's PNPString exactly, and the entry either
                // has no BIOS number or its BIOS number equals the adapter's BIOS part number.
                for (int i = 0; i < Fun_VGA.List_VGA_AdapterSettings.Count; i++)
                {
                    for (int AdapterIndex = 0; AdapterIndex < GpuCounts; AdapterIndex++)
                    {
                        // Get graphics information values
                        if (ADLResult == Class_ADL.ADL_GetGraphicsInfo(AdapterIndex, out graphicsInfo))
                        {
                            // Get PNP string
                            TargetPNP = Fun_VGA.List_VGA_AdapterSettings[i].PNPString;

                            // Compare PNP string
                            if (graphicsInfo.Card_PNP != null && graphicsInfo.Card_PNP.IndexOf("PCI\\VEN_1002") == 0 && TargetPNP.Equals(graphicsInfo.Card_PNP))
                            {
                                // No Bios number or match bios number
                                if (string.IsNullOrEmpty(Fun_VGA.List_VGA_AdapterSettings[i].BIOSNumber) || (graphicsInfo.Card_BIOS_PartNumber != null && Fun_VGA.List_VGA_AdapterSettings[i].BIOSNumber.Equals(graphicsInfo.Card_BIOS_PartNumber)))
                                {
                                    // Get target adapter index
                                    List_Support_Index.Add(AdapterIndex);
                                    mList_VGA_AdapterSettings.Add(Fun_VGA.List_VGA_AdapterSettings[i]);

                                    // VR Ready?
                                    if (Fun_VGA.List_VGA_AdapterSettings[i].AdapterName.IndexOf("R9") >= 0 && Fun_VGA.List_VGA_AdapterSettings[i].AdapterName.IndexOf("390") >= 0)
                                    {
                                        // Set for any matched entry whose adapter name contains
                                        // both "R9" and "390"; nothing here clears it.
                                        Fun_VGA.VR_VGA_Support = true;
                                    }

                                    // Get color number
                                    Color_num_list.Add(Fun_VGA.List_VGA_AdapterSettings[i].iControlColorLED);

                                    #region == Fan setting ==
                                    // Get card led support function
                                    byte CandLEDControl = 0;
                                    // Only whether the native check call succeeded is tested,
                                    // together with the entry's bControlLED flag; the returned
                                    // byte itself is not examined.
                                    if (Class_ADL.ADL_CheckLEDFunction(AdapterIndex, out CandLEDControl) && Fun_VGA.List_VGA_AdapterSettings[i].bControlLED)
                                    {
                                        Fun_VGA.Init_AMD_Illumination = true;
                                    }


                                    // Calculation fan setting
                                    VGA_FanSetting[] VGA_FanSetting_List = Fun_VGA.List_VGA_AdapterSettings[i].VGA_FanSetting;

                                    // New fan
                                    FanSetting[] New_FanSetting = new FanSetting[100];
                                    // With one configured point, only the table entries from
                                    // Temperature - 1 through 99 are written, and each gets that
                                    // point's speed.
                                    if (VGA_FanSetting_List.Length == 1)
                                    {
                                            for (int k = VGA_FanSetting_List[0].Temperature - 1; k < 100; k++)
                                            {
                                                New_FanSetting[k].RPM_Percent = VGA_FanSetting_List[0].RPM_Percent;
                                            }
                                    }
                                    else
                                    {
                                        // All temperature list, must equal fan setting count
                                        List<int> Temperature_list = new List<int>();

                                        // Save new speed
                                        for (int k = 0; k < VGA_FanSetting_List.Length; k++)
                                        {
                                            // Index k of the table holds the speed for temperature
                                            // k + 1, so each configured Temperature must lie in
                                            // 1..100 or this throws.
                                            New_FanSetting[VGA_FanSetting_List[k].Temperature - 1].RPM_Percent = VGA_FanSetting_List[k].RPM_Percent;
                                            Temperature_list.Add(VGA_FanSetting_List[k].Temperature - 1);
                                        }

                                        float Position_SpeedFix = 0;
                                        int Position_Count = 0;
                                        float More_Speed = 0;

                                        More_Speed = (float)New_FanSetting[VGA_FanSetting_List[0].Temperature - 1].RPM_Percent / (float)Temperature_list[0];

                                        // Fix first temperature speed
                                        for (int StartSpeedIndex = 0; StartSpeedIndex < Temperature_list[0]; StartSpeedIndex++)
                                        {
                                            Position_Count++;
                                            // Every entry below the first configured point takes
                                            // that point's speed, so the curve is flat at the low
                                            // end.
                                            New_FanSetting[StartSpeedIndex].RPM_Percent = New_FanSetting[VGA_FanSetting_List[0].Temperature - 1].RPM_Percent;
                                        }

                                        // Fan fix(area)
                                        for (int Fix_Item_Index = 0; Fix_Item_Index < Temperature_list.Count - 1; Fix_Item_Index++)
                                        {
                                            // Reset position state
                                            Position_Count = 0;
                                            Position_SpeedFix = New_FanSetting[Temperature_list[Fix_Item_Index]].RPM_Percent;

                                            // Slope between two neighbouring points. With points
                                            // 40°C at 30% and 60°C at 50%, the indexes are 39 and
                                            // 59, and the slope is (50 - 30) / (59 - 39) = 1.0.
                                            More_Speed = (float)(New_FanSetting[Temperature_list[Fix_Item_Index + 1]].RPM_Percent - New_FanSetting[Temperature_list[Fix_Item_Index]].RPM_Percent) / (float)(Temperature_list[Fix_Item_Index + 1] - Temperature_list[Fix_Item_Index]);

                                            // Fix speed
                                            for (int Position_Index = Temperature_list[Fix_Item_Index] + 1; Position_Index < Temperature_list[Fix_Item_Index + 1]; Position_Index++)
                                            {
                                                Position_Count++;
                                                // The cast truncates. Continuing the example, index
                                                // 40 gets 30 + 1 × 1.0 = 31 and index 58 gets 30 +
                                                // 19 × 1.0 = 49, while the configured index 59 keeps
                                                // 50.
                                                New_FanSetting[Position_Index].RPM_Percent = (int)(Position_SpeedFix + (Position_Count * More_Speed));
                                            }
                                        }

                                        // Fix last speed
                                        for (int FixSpeedIndex = Temperature_list[Temperature_list.Count - 1] + 1; FixSpeedIndex < 100; FixSpeedIndex++)
                                        {
                                            // Every entry above the last configured point repeats
                                            // its speed, so the curve is flat up to index 99.
                                            New_FanSetting[FixSpeedIndex].RPM_Percent = New_FanSetting[Temperature_list[Temperature_list.Count - 1]].RPM_Percent;
                                        }
                                    }

                                    // One table per match, in the same order as
                                    // List_Support_Index; the clock and memory profiles below are
                                    // added at the same position.
                                    List_FanSetting.Add(New_FanSetting);
                                    #endregion


                                    #region == GPU ==
                                    // Copies the entry's three clock profiles; Set_OC_Mode,
                                    // Set_Gaming_Mode and Set_Silent_Mode each pick one of them.
                                    ClockSetting mClockSetting = new ClockSetting();
                                    mClockSetting.Clock_OC = Fun_VGA.List_VGA_AdapterSettings[i].Clock_OC;
                                    mClockSetting.Clock_Gaming = Fun_VGA.List_VGA_AdapterSettings[i].Clock_Gaming;
                                    mClockSetting.Clock_Silent = Fun_VGA.List_VGA_AdapterSettings[i].Clock_Silent;
                                    List_ClockSetting.Add(mClockSetting);
                                    #endregion

                                    #region == VRAM ==
                                    MemoryClockSetting mMemoryClockSetting = new MemoryClockSetting();
                                    mMemoryClockSetting.MemoryClock_OC = Fun_VGA.List_VGA_AdapterSettings[i].Memory_OC;
                                    mMemoryClockSetting.MemoryClock_Gaming = Fun_VGA.List_VGA_AdapterSettings[i].Memory_Gaming;
                                    mMemoryClockSetting.MemoryClock_Silent = Fun_VGA.List_VGA_AdapterSettings[i].Memory_Silent;
                                    List_MemoryClockSetting.Add(mMemoryClockSetting);
                                    #endregion

                                    // Stops scanning adapters for this settings entry after its
                                    // first match, so each entry maps to at most one adapter; two
                                    // entries can still map to the same adapter, which the
                                    // deduplication below handles.
                                    break;
                                }
                            }
                        }
                    }
                }


                // Copy available setting to setting list
                if (mList_VGA_AdapterSettings.Count > 0)
                {
                    // Clearing the old list object before replacing the reference also empties it
                    // for any other holder of that same list. When nothing matched, the configured
                    // list is left as it was.
                    Fun_VGA.List_VGA_AdapterSettings.Clear();
                    Fun_VGA.List_VGA_AdapterSettings = mList_VGA_AdapterSettings;
                }


                // Remove repeat data
                if (List_Support_Index.Count > 0)
                {
                    // This keeps the first occurrence of each ADL index, in order. The fan, clock
                    // and memory entries of each repeat are removed with it; the settings list
                    // keeps one entry per match.
                    List<int> NewList = new List<int>();
                    bool FindState;
                    // The fan, clock and memory lists are not reset at the start of Init_ADL_Fn,
                    // unlike List_Support_Index, so entries from an earlier call sit at their
                    // front; Offset skips past those.
                    int Offset = List_ClockSetting.Count - List_Support_Index.Count;
                    int Removed = 0;
                    for (int i = 0; i < List_Support_Index.Count; i++)
                    {
                        FindState = false;
                        foreach (int item in NewList)
                        {
                            if (item == List_Support_Index[i])
                            {
                                FindState = true;
                                break;
                            }
                        }

                        if (FindState == false)
                        {
                            NewList.Add(List_Support_Index[i]);
                        }
                        else
                        {
                            // Each earlier removal shifts later items down by one, hence the
                            // subtraction. Example: indexes [2, 2, 3] with Offset 0. At i = 1 the
                            // repeat removes position 1 and Removed becomes 1. At i = 2 the index
                            // 3 is kept, and the lists keep the items from original positions 0
                            // and 2.
                            List_FanSetting.RemoveAt(i + Offset - Removed);
                            List_ClockSetting.RemoveAt(i + Offset - Removed);
                            List_MemoryClockSetting.RemoveAt(i + Offset - Removed);
                            Removed++;
                        }
                    }

                    // Copy new value
                    List_Support_Index = NewList;
                    iFirstIndex = List_Support_Index[0];
                }


                // Check light mode
                for (int i = 0; i < Color_num_list.Count; i++)
                {
                    // Color mode turns on if any matched card controls more than one color LED; it
                    // is never switched off here.
                    if (Color_num_list[i] > 1)
                    {
                        Fun_VGA.Color_VGA_Mode = true;
                        break;
                    }
                }
            }
            else
            {
                // Reached when the count call reported zero or fewer adapters.
                Fun_VGA.Init_VGA_AMD_Status = false;
            }

            return Fun_VGA.Init_VGA_AMD_Status;
        }
        #endregion

        #region == Destroy_ADL_Fn ==
        /// <summary>
        /// The clock and fan calls come before ADL_Unload because they go through the loaded
        /// library.
        /// </summary>
        public void Destroy_ADL_Fn()
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                // Normal
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    // Skipped when no clock profiles exist, which is the case when Init_ADL_Fn
                    // matched nothing.
                    Class_ADL.ADL_SetGPUClock_Destroy(List_Support_Index[i], 0, 0, 0, 0);
                }
            }


            if (!bSetFanToDefault)
            {
                Set_FanSpeedToDefault();
            }

            Class_ADL.ADL_Unload();
        }
        #endregion

        #region == Set_FanSpeedToDefault ==
        public bool Set_FanSpeedToDefault()
        {
            // Native results are ignored, and the method always returns true, even when no adapter
            // is supported.
            if (List_Support_Index.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    Class_ADL.ADL_SetDefaultFanSpeed(List_Support_Index[i]);
                }
            }
            return true;
        }
        #endregion

        #region == Get_GetFanSpeed ==
        /// <summary>
        /// iAdapterIndex is a position in List_Support_Index, not a native index. Returns 0 when no
        /// adapter is supported; otherwise it returns whatever the native call writes.
        /// </summary>
        public int Get_GetFanSpeed(int iAdapterIndex)
        {
            int FanRpm = 0;
            if (List_Support_Index.Count > 0)
            {
                Class_ADL.ADL_GetFanSpeed(List_Support_Index[iAdapterIndex], out FanRpm);
            }
            return FanRpm;
        }
        #endregion

        #region == Monitor ==
        public void Monitor()
        {
            int iAdapterIndex = 0;

            // Does nothing until Init_ADL_Fn has set the AMD status.
            if (Fun_VGA.Init_VGA_AMD_Status)
            {
                // Support device
                if (List_Support_Index.Count > 0)
                {
                    if (Array_GraphicsInfo == null)
                    {
                        // Allocated only on the first call, sized by the supported count at that
                        // time.
                        Array_GraphicsInfo = new ADL_GraphicsInfo[List_Support_Index.Count];
                    }

                    // Reset on every refresh, so it falls back to position 0 when no display name
                    // matches.
                    MainAdapterIndex = 0;
                    for (int i = 0; i < List_Support_Index.Count; i++)
                    {
                        //Get target adapter index
                        iAdapterIndex = List_Support_Index[i];

                        // Init value
                        Array_GraphicsInfo[i] = new ADL_GraphicsInfo();


                        // Get graphics information values
                        ADL_GraphicsInfo graphicsInfo;
                        if (Class_ADL.ADL_GetGraphicsInfo(iAdapterIndex, out graphicsInfo))
                        {
                            Array_GraphicsInfo[i] = graphicsInfo;
                        }

                        // Stores the position within the supported list. If several adapters match
                        // the main display, the last one wins.
                        if (Array_GraphicsInfo[i].DisplayName.Equals(Fun_VGA.Main_Display))
                        {
                            MainAdapterIndex = i;
                        }
                    }
                }

                // Fan handling is skipped entirely while either of these two named processes is
                // running.
                if (Process.GetProcessesByName("PELRAVELFanControl").Length == 0 && Process.GetProcessesByName("MSIVGAFanControl").Length == 0)
                {
                    if (List_Support_Index.Count > 0 && Array_GraphicsInfo != null && Array_GraphicsInfo.Length > 0)
                    {
                        // Loop VGA
                        for (int i = 0; i < List_Support_Index.Count; i++)
                        {
                            // While the flag is set, every call forces each supported fan to 100%
                            // and records that through Fan_Snow.
                            if (Fun_VGA.Fan_VeryCool_Status)
                            {                              
                                Class_ADL.ADL_SetFanSpeedPercent(List_Support_Index[i], 100);
                                Fun_VGA.Fan_Snow = true;
                            }
                            else
                            {
                                if (Fun_VGA.Fan_Snow)
                                {
                                    // Set_FanSpeedToDefault already resets every adapter, and
                                    // clearing Fan_Snow here makes the remaining iterations skip
                                    // it, so the reset happens once per flag change.
                                    Set_FanSpeedToDefault();
                                    Fun_VGA.Fan_Snow = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region == Set_ZeroFrozr ==
        public void Set_ZeroFrozr(bool state)
        {
            bZeroFrozr = state;
        }
        #endregion

        #region == Set_OC_Mode ==
        public void Set_OC_Mode()
        {
            // Clock profiles are indexed by the same position as List_Support_Index; nothing is
            // sent before Init_ADL_Fn has matched at least one card.
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    // Passes 0 for both clock arguments and the card's OC profile values in the
                    // two keep arguments.
                    Class_ADL.ADL_SetGPUClock(List_Support_Index[i], 0, 0, List_ClockSetting[i].Clock_OC, List_MemoryClockSetting[i].MemoryClock_OC);
                }
            }
        }
        #endregion

        #region == Set_Gaming_Mode ==
        public void Set_Gaming_Mode()
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    Class_ADL.ADL_SetGPUClock(List_Support_Index[i], 0, 0, List_ClockSetting[i].Clock_Gaming, List_MemoryClockSetting[i].MemoryClock_Gaming);
                }
            }
        }
        #endregion

        #region == Set_Silent_Mode ==

        public void Set_Silent_Mode()
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    Class_ADL.ADL_SetGPUClock(List_Support_Index[i], 0, 0, List_ClockSetting[i].Clock_Silent, List_MemoryClockSetting[i].MemoryClock_Silent);
                }
            }
        }
        #endregion

        #region == Set_None_Mode ==
        public void Set_None_Mode()
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    // Sends -1 for both clocks and 0 for both keep values, and ignores the stored
                    // profiles.
                    Class_ADL.ADL_SetGPUClock(List_Support_Index[i], -1, -1, 0, 0);
                }
            }
        }
        #endregion

        #region == Set_IlluminationAll ==
        public void Set_IlluminationAll(int cmd, int led1, int led2, int ontime = 0, int offtime = 0, int chgtime = 4, int darktime = 0, int duty = 0, bool One = false)
        {
            // Like every lighting call here, this is gated on clock profiles existing, so it is a
            // no-op until Init_ADL_Fn has matched a card.
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    Class_ADL.ADL_SetIlluminationParm(List_Support_Index[i], cmd, led1, led2, ontime, offtime, chgtime, darktime, duty, One);
                }
            }
        }
        #endregion

        #region == Set_IlluminationAllColor_RGB ==
        public void Set_IlluminationAllColor_RGB
                  (int cmd, int led1, int led2, int ontime = 0, int offtime = 0, int time = 4, int darktime = 0,
                     int bright = 0, int r = 32, int g = 32, int b = 32, bool One = false)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    Class_ADL.ADL_SetIlluminationParm_RGB(List_Support_Index[i], cmd, led1, led2, ontime, offtime, time, darktime, bright, r, g, b, One);
                }
            }
        }
        #endregion

        #region == Set_IlluminationAllColor_Music ==

        public void Set_IlluminationAllColor_Music(int led, int bright, int r, int g, int b)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    Class_ADL.ADL_SetIlluminationParm_Music(List_Support_Index[i], led, bright, r, g, b);
                }
            }
        }
        #endregion

        #region == Set_IlluminationGTX1 ==
        /// <summary>
        /// Addresses only the first supported adapter.
        /// </summary>
        public void Set_IlluminationGTX1(int cmd, int led1, int led2, int ontime = 0, int offtime = 0, int chgtime = 4, int darktime = 0, int duty = 0, bool One = false)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                if (List_Support_Index.Count > 0)
                {
                    Class_ADL.ADL_SetIlluminationParm(List_Support_Index[0], cmd, led1, led2, ontime, offtime, chgtime, darktime, duty, One);
                }
            }
        }
        #endregion

        #region == Set_IlluminationGTX1Color_RGB ==
        public void Set_IlluminationGTX1Color_RGB(int cmd, int led1, int led2, int ontime = 0, int offtime = 0, int time = 4, int darktime = 0, int bright = 0, int r = 32, int g = 32, int b = 32, bool One = false)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                if (List_Support_Index.Count > 0)
                {
                    Class_ADL.ADL_SetIlluminationParm_RGB(List_Support_Index[0], cmd, led1, led2, ontime, offtime, time, darktime, bright, r, g, b, One);
                }
            }
        }
        #endregion

        #region == Set_IlluminationGTX1Color_Music ==
        public void Set_IlluminationGTX1Color_Music(int led, int bright, int r, int g, int b)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                if (List_Support_Index.Count > 0)
                {
                    Class_ADL.ADL_SetIlluminationParm_Music(List_Support_Index[0], led, bright, r, g, b);
                }
            }
        }
        #endregion

        #region == Set_IlluminationGTX2 ==
        /// <summary>
        /// Addresses only the second supported adapter and does nothing when fewer than two are
        /// supported.
        /// </summary>
        public void Set_IlluminationGTX2(int cmd, int led1, int led2, int ontime = 0, int offtime = 0, int chgtime = 4, int darktime = 0, int duty = 0, bool One = false)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                if (List_Support_Index.Count > 1)
                {
                    Class_ADL.ADL_SetIlluminationParm(List_Support_Index[1], cmd, led1, led2, ontime, offtime, chgtime, darktime, duty, One);
                }
            }
        }
        #endregion

        #region == Set_IlluminationGTX2Color_RGB ==
        public bool Set_IlluminationGTX2Color_RGB(int cmd, int led1, int led2, int ontime = 0, int offtime = 0, int time = 4, int darktime = 0, int bright = 0, int r = 32, int g = 32, int b = 32, bool One = false)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                if (List_Support_Index.Count > 1)
                {
                    // Returns the negation of the native result, so true comes back only when the
                    // native call returns false; it returns false when there is no second adapter.
                    return !Class_ADL.ADL_SetIlluminationParm_RGB(List_Support_Index[1], cmd, led1, led2, ontime, offtime, time, darktime, bright, r, g, b, One);
                }
            }
            return false;
        }
        #endregion

        #region == Set_IlluminationGTX2Color_Music ==

        public void Set_IlluminationGTX2Color_Music(int led, int bright, int r, int g, int b)
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                if (List_Support_Index.Count > 1)
                {
                    Class_ADL.ADL_SetIlluminationParm_Music(List_Support_Index[1], led, bright, r, g, b);
                }
            }
        }
        #endregion

        #region == CheckLEDOneShotOver ==
        public bool CheckLEDOneShotOverAll()
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                for (int i = 0; i < List_Support_Index.Count; i++)
                {
                    // Waits only on the last adapter; the per-adapter results are ignored, and the
                    // method always returns true.
                    Class_ADL.ADL_CheckLEDOneShotOver(List_Support_Index[i], (i == List_Support_Index.Count - 1 ? true : false));
                }
            }
            return true;
        }

        public bool CheckLEDOneShotOverVGA1()
        {
            if (List_ClockSetting != null && List_ClockSetting.Count > 0)
            {
                // Returns the native result for the first supported adapter, or false before any
                // card has matched.
                return Class_ADL.ADL_CheckLEDOneShotOver(List_Support_Index[0], true);
            }
            return false;
        }

        public bool CheckLEDOneShotOverVGA2()
        {
            // Has no guard, so List_Support_Index must hold at least two entries before this is
            // called.
            return Class_ADL.ADL_CheckLEDOneShotOver(List_Support_Index[1], true);
        }
        #endregion

        #region == Get_Performance ==
        public int Get_Performance(int iAdapterIndex)
        {

            if (List_Support_Index != null && List_Support_Index.Count > 0)
            {
                // Reads the snapshot taken by Monitor at position iAdapterIndex, so Monitor must
                // have filled Array_GraphicsInfo first.
                float curr = Array_GraphicsInfo[iAdapterIndex].GPU_Clock_Current * 100;
                float max = Array_GraphicsInfo[iAdapterIndex].GPU_Clock_Max;

                if (curr > 0 && max > 0)
                {
                    // Percent of max clock, rounded to one decimal and then converted to an
                    // integer. Example: current 850 and max 1000 give 85000 / 1000 = 85.0, which
                    // returns 85. Zero or negative readings return 0.
                    return Convert.ToInt16(Math.Round(curr / max, 1));
                }
            }
            return 0;
        }
        #endregion

        #region == Get_VRAM_Performance ==
        public int Get_VRAM_Performance(int iAdapterIndex)
        {
            if (List_Support_Index != null && List_Support_Index.Count > 0)
            {
                float curr = Array_GraphicsInfo[iAdapterIndex].Memory_Clock * 100;
                float max = Array_GraphicsInfo[iAdapterIndex].Memory_TotalSize;

                if (curr > 0 && max > 0)
                {
                    // Same calculation as Get_Performance, but with Memory_Clock divided by
                    // Memory_TotalSize.
                    return Convert.ToInt16(Math.Round(curr / max, 1));
                }

            }
            return 0;

        }
        #endregion

        #region == Get_Temperature ==
        public int Get_Temperature(int iAdapterIndex)
        {
            if (List_Support_Index != null && List_Support_Index.Count > 0)
            {
                // Returns the value from the last Monitor snapshot; it does not read live from the
                // library.
                return Array_GraphicsInfo[iAdapterIndex].GPU_Temperature_Current;
            }
            return 0;
        }
        #endregion

        #region == Get_Current_Fan ==
        public int Get_Current_Fan(int iAdapterIndex)
        {
            if (List_Support_Index != null && List_Support_Index.Count > 0)
            {
                return Array_GraphicsInfo[iAdapterIndex].GPU_FanPercent_Current;
            }
            return 0;
        }
        #endregion

        #region == Get_Current_Vol ==
        public float Get_Current_Vol(int iAdapterIndex)
        {
            if (List_Support_Index != null && List_Support_Index.Count > 0)
            {
                return Array_GraphicsInfo[iAdapterIndex].GPU_Voltage_Current;
            }
            return 0;
        }
        #endregion

        #region == Get_Noise_Level ==
        public int Get_Noise_Level(int iAdapterIndex)
        {
            if (List_Support_Index != null && List_Support_Index.Count > 0)
            {
                // Returns the same current fan percentage as Get_Current_Fan.
                return Array_GraphicsInfo[iAdapterIndex].GPU_FanPercent_Current;
            }
            return 0;
        }
        #endregion

    }
}
