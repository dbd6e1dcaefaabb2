using System.Collections.Generic;
using System.Web.Script.Serialization;
using MLModule;

namespace UC_Mystic_Light
{
    /// <summary>
    /// Brings saved LED settings back into the parts the UI shows (CLEDParser.List_PartItem). The
    /// saved settings are the parts CLEDParser.SaveData last wrote: JSON in the value
    /// LED\List_PartItem under the AmbientLink root.
    /// </summary>
    public static class Multimedia
    {
        private const string GM50_Device = "VID_0DB0&PID_0D50";

        /// <summary>
        /// The parts of the device on an icon take their saved style, colour, speed and
        /// brightness. IconTag is the icon's Tag split on '|'; IconTag[0] is the device's PnP id.
        /// </summary>
        public static void LoadProfile(string[] IconTag)
        {
            foreach (PartItem saved in SavedParts())
            {
                if (saved.MainDevice == IconTag[0])
                    CopySettings(saved);
            }
        }

        /// <summary>
        /// The GM50 mouse's second LED (its second part): when its saved style is styleIndex, its
        /// saved colour, speed and brightness come back, so the palette shows them for that style.
        /// </summary>
        public static void GM50_UILoadDataFromProfile_LED2(int styleIndex)
        {
            List<PartItem> saved = SavedParts().FindAll(x => x.MainDevice == GM50_Device);
            if (saved.Count > 1 && saved[1].StyleSelectIndex == styleIndex)
                CopySettings(saved[1]);
        }

        private static List<PartItem> SavedParts()
        {
            string json = CRegistry.GetKeyValue("LED", "List_PartItem");
            if (json == "")
                return new List<PartItem>();
            return new JavaScriptSerializer().Deserialize<List<PartItem>>(json);
        }

        /// <summary>Onto the shown part with the same MainDevice and Index, if there is one.</summary>
        private static void CopySettings(PartItem saved)
        {
            PartItem part = CLEDParser.List_PartItem.Find(x => x.MainDevice == saved.MainDevice && x.Index == saved.Index);
            if (part == null)
                return;

            part.StyleSelectIndex = saved.StyleSelectIndex;
            part.RGBValue = saved.RGBValue;
            part.Speed = saved.Speed;
            part.Brightness = saved.Brightness;
        }
    }
}
