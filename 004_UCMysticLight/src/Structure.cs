/*
 * Holds motherboard readings and graphics adapter settings, keeping per-profile values as separate
 * OC, Gaming and Silent fields. There are no methods and no validation, and every field starts at
 * zero, false or null. Because these are structs, assignment copies them, except for the fan array
 * in VGA_AdapterSettings, whose reference is shared between copies.
 */
using System;

namespace UC_Mystic_Light
{
    public struct MotherBoardInfo
    {

        public bool OCGenie_Status;
        public bool SupportLED;
        public bool SupportLANLED;
        public int Frequency;
        public double BaseClock;
        public int Ratio;
        public int Range_Ratio_Min;
        public int Range_Ratio_Max;
        public int Range_BaseClock_Min;
        public int Range_BaseClock_Max;
        public float Voltage;
        public int Fan1_RPM;
        public int Fan2_RPM;
        public int Fan1_Percent;
        public int Fan2_Percent;
        public int Temperature;
        public float DARM_Clock;

        /// <summary>
        /// Holds a single float, not a collection.
        /// </summary>
        public float list_CoreUtilizationItem;
        public float RAMUtilization;
    };
    /// <summary>To Package the Memory Clock Setting</summary>
    public struct MemoryClockSetting
    {
        public int MemoryClock_OC;
        public int MemoryClock_Gaming;
        public int MemoryClock_Silent;
    };
    /// <summary>
    /// To Package the Voltage Setting
    /// </summary>
    public struct VoltageSetting
    {
        public int Voltage_OC;
        public int Voltage_Gaming;
        public int Voltage_Silent;
    };
    /// <summary>
    /// To Package Part of VGA Fan Setting
    /// </summary>
    public struct VGA_FanSetting
    {
        public int Temperature;
        public int RPM_Percent;
    };
    /// <summary>
    /// To Package the VGA Setting
    /// </summary>
    public struct VGA_AdapterSettings
    {
        public string AdapterName;
        public string PNPString;
        public int Clock_OC;
        public int Clock_Gaming;
        public int Clock_Silent;
        public string BIOSNumber;
        public string AdapterType;
        /// <summary>
        /// The field has the same name as its type. It is null until an array is assigned, and
        /// every copy of the struct refers to the same array.
        /// </summary>
        public VGA_FanSetting[] VGA_FanSetting;

        public bool Support_OC;
        public bool Support_Gaming;
        public bool Support_Silent;
        public bool bControlFan;
        public bool bControlLED;
        public bool bNewClockSetting;
        public bool bNewVoltageGet;
        public bool bZero_Fan;

        public int iControlColorLED;
        public int Voltage_OC;
        public int Voltage_Gaming;
        public int Voltage_Silent;
        public int Memory_OC;
        public int Memory_Gaming;
        public int Memory_Silent;
        public float iPower_Limit;
    };
}
