/*
 * Plain data holders for lighting and device settings. Each property reads and writes a private
 * field directly, with no validation and no defaults beyond the language's: zero, false or null.
 * The keyboard type holds a list of per-key colour entries. The monitor type holds an enable flag
 * and a string payload. The command type holds integer and boolean settings plus one dictionary.
 * The effect type holds identifiers, a description, a percentage, profile numbers and nested
 * colour lists. RGBColor adds implicit conversions into the Philips Hue and Nanoleaf colour types,
 * so one colour object can be handed to either API without explicit casts.
 */
using NORMEDEX;
using System.Collections.Generic;

namespace NORMEDEX
{
    public class KeyboardLED
    {
        /// <summary>
        /// Stays null until assigned. The getter hands out this same list reference, so a caller
        /// that adds or edits entries changes the object's state.
        /// </summary>
        private List<MysticLight_AllDevice.Device.AllDevice.KeyAndRGB> _keycolors;

        /// <summary>
        /// Property names keep their original casing and spelling, so any serializer that maps by
        /// name will expect keys spelled exactly this way.
        /// </summary>
        public List<MysticLight_AllDevice.Device.AllDevice.KeyAndRGB> keycolors { get => _keycolors; set => _keycolors = value; }
    }

    public class OptixMonitorLED
    {
        private bool _enable;
        private string _data;

        public bool enable { get => _enable; set => _enable = value; }
        public string data { get => _data; set => _data = value; }
    }

    public class CommandSDK
    {
        private int _ibrightness;
        private int _imode_select;
        private int _imode_music;
        private int _isstart_discover;
        private int _ihue_select;
        private int _ihue_remove;
        private int _inanoleaf_select;
        private int _inanoleaf_remove;
        private bool _isstart_philips_connect;
        private bool _isstart_nanoleaf_connect;
        private int _iphilips_connect_message;
        private int _inanoleaf_connect_message;

        /// <summary>
        /// Null until a caller assigns a dictionary, so readers must check for null before looking
        /// up entries.
        /// </summary>
        private Dictionary<string, int> _dicphilips_select_side;
        private int _iphilips_select_index;
        private int _inanoleaf_rotation;

        public int ibrightness { get => _ibrightness; set => _ibrightness = value; }
        public int imode_select { get => _imode_select; set => _imode_select = value; }
        public int imode_music { get => _imode_music; set => _imode_music = value; }
        public int isstart_discover { get => _isstart_discover; set => _isstart_discover = value; }
        public int ihue_select { get => _ihue_select; set => _ihue_select = value; }
        public int ihue_remove { get => _ihue_remove; set => _ihue_remove = value; }
        public int inanoleaf_select { get => _inanoleaf_select; set => _inanoleaf_select = value; }
        public int inanoleaf_remove { get => _inanoleaf_remove; set => _inanoleaf_remove = value; }
        public bool isstart_philips_connect { get => _isstart_philips_connect; set => _isstart_philips_connect = value; }
        public bool isstart_nanoleaf_connect { get => _isstart_nanoleaf_connect; set => _isstart_nanoleaf_connect = value; }
        public int iphilips_connect_message { get => _iphilips_connect_message; set => _iphilips_connect_message = value; }
        public int inanoleaf_connect_message { get => _inanoleaf_connect_message; set => _inanoleaf_connect_message = value; }
        /// <summary>
        /// Only the reference is swapped. Assigning a dictionary shares it with the caller rather
        /// than copying its contents.
        /// </summary>
        public Dictionary<string, int> dicphilips_select_side { get => _dicphilips_select_side; set => _dicphilips_select_side = value; }
        public int iphilips_select_index { get => _iphilips_select_index; set => _iphilips_select_index = value; }
        public int inanoleaf_rotation { get => _inanoleaf_rotation; set => _inanoleaf_rotation = value; }
    }

    public class VFXInfo
    {
        /// <summary>
        /// Unsigned, unlike percentage and the profile numbers, which are signed ints and so can
        /// hold negative values.
        /// </summary>
        private uint _type;
        private uint _vfx_id;
        private string _vfx_description;
        private int _percentage;
        private int _current_profile;
        /// <summary>
        /// The name is spelled as it stands. Anything that binds by property name must use this
        /// spelling.
        /// </summary>
        private int _defatult_profile;
        /// <summary>
        /// A list of lists with no enforced shape. Inner lists may differ in length, and either
        /// level may be null.
        /// </summary>
        private List<List<RGBColor>> _colors;
        private List<List<RGBColor>> _colors_ambilight;
        private List<int> _profiles;

        public uint type { get => _type; set => _type = value; }
        public uint vfx_id { get => _vfx_id; set => _vfx_id = value; }
        public string vfx_description { get => _vfx_description; set => _vfx_description = value; }
        public int percentage { get => _percentage; set => _percentage = value; }
        public int current_profile { get => _current_profile; set => _current_profile = value; }
        public int defatult_profile { get => _defatult_profile; set => _defatult_profile = value; }
        public List<List<RGBColor>> colors { get => _colors; set => _colors = value; }
        public List<List<RGBColor>> colors_ambilight { get => _colors_ambilight; set => _colors_ambilight = value; }
        public List<int> profiles { get => _profiles; set => _profiles = value; }
    }

    public class RGBColor
    {
        private byte _r;
        private byte _g;
        private byte _b;

        public byte r { get => _r; set => _r = value; }
        public byte g { get => _g; set => _g = value; }
        public byte b { get => _b; set => _b = value; }

        /// <summary>
        /// Copies the three bytes unchanged into a new API_PhilipsHue.RGBColor, e.g. (255, 128, 0)
        /// stays (255, 128, 0). Passing null throws NullReferenceException when v.r is read.
        /// </summary>
        public static implicit operator API_PhilipsHue.RGBColor(RGBColor v)
        {
            return new API_PhilipsHue.RGBColor(v.r, v.g, v.b);
        }

        /// <summary>
        /// Same byte-for-byte copy as the Hue conversion, but producing the Nanoleaf colour type.
        /// It throws the same way on null.
        /// </summary>
        public static implicit operator API_Nanoleaf.RGBColor(RGBColor v)
        {
            return new API_Nanoleaf.RGBColor(v.r, v.g, v.b);
        }
    }
}
