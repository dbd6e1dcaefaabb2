namespace MLModule
{
    /// <summary>The LED controller chip of a part (PartItem.Chipest).</summary>
    public enum EnumChipest
    {
        AMD_X600,
        BloodyRGB,
        F71901,
        F75111,
        F75111VM,
        MEGA,
        Mambo_B926,
        Mambo_KB,
        Mystic_2Zone1LED,
        Mystic_2Zone1LED_LR,
        Mystic_2Zone1LED_Secondary,
        Mystic_RGBExtLED,
        Mystic_RGBExtPro,
        Mystic_RGBStackLight,
        Selene_Twinkle,
        Selene_Twinkle_LR,
        T34598,
        TECH5,
        WLAA52F,
        WLAA53F,
        WLAA54F,
        WLAA54F_CF,
        XPG_KB
    }

    /// <summary>A lighting style a part offers (PartItem.Style); the UI shows the member name.</summary>
    public enum EnumStyle
    {
        Blast,
        Breathing,
        BreathingEx,
        Brick,
        CircleWater,
        ColorCycle,
        ColorCycleEx,
        Color_TransitionEx,
        ControlledByLED_Info,
        Double_Flash,
        Fast_PulseEx,
        Fast_Pulseex,
        Fixed,
        Flashing,
        Flow,
        Glint,
        Marquees,
        MultiColor,
        Music_ColorExchange,
        Off,
        Off_BreathingEx,
        Off_Wave,
        Pulse,
        RGB_Glint,
        RGB_HeartBeat,
        RGB_Music,
        RGB_VoiceSync,
        RGB_Wave,
        Radiant,
        Rainbow_Ring,
        Rainbow_fadeex,
        Stack,
        Strobe,
        Tone,
        Transition,
        Twinkle,
        Wave,
        WaveEx,
        Wave_LoopEx,
        Wave_NoLoop,
        static_led_no_bright,
        static_switch_led
    }

    /// <summary>The kind of device a part drives (PartItem.DeviceName).</summary>
    public enum EnumDeviceName
    {
        CorsairRAM,
        DRAM,
        FAN_HD,
        FAN_LL,
        FAN_SP,
        G_SKILLRAM,
        Headset,
        HeadsetPass,
        JRAINBOW,
        STRIP
    }

    /// <summary>Why a USB PnP id is looked up (CLEDParser.VerifySupportDevice).</summary>
    public enum EnumDeviceAction
    {
        Insert,
        Remove,
        AddDevice,
        GetDeviceCount
    }
}
