using System.Collections.Generic;

namespace MLModule
{
    /// <summary>
    /// One LED part (a zone of a board, a fan, a keyboard...) as the LED service describes it.
    /// Public properties, so JavaScriptSerializer keeps every one in CLEDParser's JSON.
    /// </summary>
    public class PartItem
    {
        public int Index { get; set; }
        /// <summary>The device's PnP id ("VID_xxxx&amp;PID_xxxx") or, for cards and boards, its own id.</summary>
        public string MainDevice { get; set; }
        public string ItemType { get; set; }
        public string ShowName { get; set; }
        public string Main_Port { get; set; }
        public string Sub_Port { get; set; }
        public List<EnumChipest> Chipest { get; set; } = new List<EnumChipest>();
        public List<EnumDeviceName> DeviceName { get; set; } = new List<EnumDeviceName>();
        public List<EnumStyle> Style { get; set; } = new List<EnumStyle>();
        /// <summary>The service's style number of each entry of Style.</summary>
        public List<int> StyleID { get; set; } = new List<int>();
        public List<int> Filter_Style { get; set; } = new List<int>();
        public int Filter_Device { get; set; }
        public int StyleSelectIndex { get; set; }
        public bool LEDEffect { get; set; }
        public bool RGBMode { get; set; }
        public byte[] RGBValue { get; set; } = new byte[3];
        /// <summary>[0] the number of levels the part supports (0 = none), [1] the current level, 1-based.</summary>
        public List<int> Brightness { get; set; } = new List<int> { 0, 0 };
        /// <summary>[0] the number of levels the part supports (0 = none), [1] the current level, 1-based.</summary>
        public List<int> Speed { get; set; } = new List<int> { 0, 0 };
        public List<int> ExtendParameter1 { get; set; } = new List<int>();
        /// <summary>Set by CLEDParser.SetSubSyncStatus (2 or 3 from the UI's Apply).</summary>
        public int SyncStatus { get; set; }
    }
}
