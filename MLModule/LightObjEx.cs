using System.Collections.Generic;

namespace MLModule
{
    /// <summary>
    /// A game's lighting profile as the SDK service hands it out and takes it back
    /// (GET/POST /sdk/&lt;token&gt;/profile, JavaScriptSerializer). Property names are the JSON names.
    /// </summary>
    public class LightObjEx
    {
        public string application_token { get; set; }
        public int event_count { get; set; }
        /// <summary>The game's events by name, in the order the service lists them.</summary>
        public Dictionary<string, LightEventEx> events { get; set; }
        public LightOptionInfo option { get; set; }
    }

    public class LightOptionInfo
    {
        /// <summary>Whether the game's effects reach the lights.</summary>
        public bool vfx_on { get; set; }
    }

    public class LightEventEx
    {
        public string eventname { get; set; }
        public string description { get; set; }
        public LightEventTypeInfo eventtype { get; set; }
        public LightVfxInfo vfx_infos { get; set; }
    }

    public class LightEventTypeInfo
    {
        /// <summary>True for events that play on the devices, false for the others.</summary>
        public bool device { get; set; }
    }

    public class LightVfxInfo
    {
        /// <summary>The chosen profile: an index into colors_display and colors_ambilight.</summary>
        public int current_profile { get; set; }
        /// <summary>Per profile, the colours its button shows.</summary>
        public List<List<LightRGBInfo>> colors_display { get; set; }
        /// <summary>Per profile, the colours of the lamp and keyboard previews.</summary>
        public List<List<LightRGBInfo>> colors_ambilight { get; set; }
    }

    public class LightRGBInfo
    {
        public byte r { get; set; }
        public byte g { get; set; }
        public byte b { get; set; }
    }
}
