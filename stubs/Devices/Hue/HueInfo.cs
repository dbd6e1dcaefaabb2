// Stand-in for API_PhilipsHue.HueInfo of the Philips Hue wrapper library: what the library knows
// of one bridge. The back end saves the dictionary of these as JavaScriptSerializer JSON and hands
// it back to the Hue constructor, so every member is a public settable property.
using System.Collections.Generic;

namespace API_PhilipsHue
{
    public class HueInfo
    {
        public string id { get; set; }

        /// <summary>The bridge's address on the network, shown in the device list.</summary>
        public string instance { get; set; }

        /// <summary>True once the bridge has been paired (Register succeeded); it can be forgotten.</summary>
        public bool save { get; set; }

        /// <summary>True while the bridge is paired and on the network: writes reach its lights.</summary>
        public bool connection { get; set; }

        /// <summary>True while the bridge is on the network (listed in the hardware description).</summary>
        public bool available { get; set; }

        /// <summary>
        /// For each light of this bridge, its place in the library's list of all connected lights
        /// (bridges in dictionary order); the light argument of the write calls is that place + 1,
        /// 0 meaning every light. Empty while the bridge is not connected.
        /// </summary>
        public List<int> lights_index { get; set; } = new List<int>();

        public int num_lights { get; set; }

        /// <summary>
        /// Kept by setLeftRightSide, one entry a light: 0 left, 1 right, -1 not assigned. Not read by
        /// the callers; it is what the back end saves after the left/right walk.
        /// </summary>
        public List<int> lights_side { get; set; } = new List<int>();
    }
}
