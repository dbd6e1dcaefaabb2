// Stand-in for API_Nanoleaf.NanoleafInfo of the Nanoleaf wrapper library: what the library knows
// of one controller. The back end saves the dictionary of these as JavaScriptSerializer JSON and
// hands it back to the Nanoleaf constructor, so every member is a public settable property.
namespace API_Nanoleaf
{
    public class NanoleafInfo
    {
        public string id { get; set; }

        /// <summary>The controller's address on the network, shown in the device list.</summary>
        public string instance { get; set; }

        /// <summary>True once the controller has been paired (Register succeeded); it can be forgotten.</summary>
        public bool save { get; set; }

        /// <summary>True while the controller is paired and on the network: writes reach its panels.</summary>
        public bool connection { get; set; }

        /// <summary>True while the controller is on the network (listed in the hardware description).</summary>
        public bool available { get; set; }

        /// <summary>The layout's position, kept by setControllerOffset.</summary>
        public int x_offset { get; set; }

        public int y_offset { get; set; }

        /// <summary>
        /// The layout's rotation, kept by SetDegrees. Not read by the callers; it is what the back
        /// end saves after a rotation.
        /// </summary>
        public int degrees { get; set; }
    }
}
