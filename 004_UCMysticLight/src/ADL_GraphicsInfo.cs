using System.Runtime.InteropServices;

namespace UC_Mystic_Light
{
    /// <summary>
    /// One card's readings as Class_ADL.ADL_GetGraphicsInfo hands them back. The fields are the
    /// ones Class_ADL_FN reads; ADL.dll's own declaration of the struct is not in the sources,
    /// so this sequential layout is the callers' view of it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ADL_GraphicsInfo
    {
        public string Card_PNP;
        public string Card_BIOS_PartNumber;
        public string DisplayName;
        public int GPU_Clock_Current;
        public int GPU_Clock_Max;
        public int Memory_Clock;
        public int Memory_TotalSize;
        public int GPU_Temperature_Current;
        public int GPU_FanPercent_Current;
        public float GPU_Voltage_Current;
    }
}
