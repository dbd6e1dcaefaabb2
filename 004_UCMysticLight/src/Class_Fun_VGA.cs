using System.Collections.Generic;

namespace UC_Mystic_Light
{
    /// <summary>
    /// The graphics-card state Class_ADL_FN reads and sets: the adapter settings it matches AMD
    /// cards against (it replaces the list with the matched entries), the display the main card
    /// drives, and the flags its checks and fan control set.
    /// </summary>
    public class Class_Fun_VGA
    {
        public bool Init_VGA_AMD_Status { get; set; }
        public List<VGA_AdapterSettings> List_VGA_AdapterSettings { get; set; } = new List<VGA_AdapterSettings>();
        public bool VR_VGA_Support { get; set; }
        public bool Init_AMD_Illumination { get; set; }
        public bool Color_VGA_Mode { get; set; }
        public string Main_Display { get; set; } = "";
        /// <summary>While true, Class_ADL_FN.Monitor runs every supported card's fan at full speed.</summary>
        public bool Fan_VeryCool_Status { get; set; }
        public bool Fan_Snow { get; set; }
    }
}
