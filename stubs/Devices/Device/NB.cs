// Stand-in for the GE73 notebook's per-key keyboard and back light (HID VID 1038, PID 1122), which
// AllDevice names and the sources lack. Key codes are USB HID keyboard usage IDs, as in the GE73
// animation tables of 002 (0x29 Esc, 0x3A F1, 0xE0 left Ctrl). Present when the hardware description
// lists that VID/PID; every call on an open, present keyboard is a line in the hardware log
// ("GE73 call(args)").
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace MysticLight_AllDevice.Device.NB.GE73
{
    public class PELRAVEL_NB_GE73 : HidDevice
    {
        const int VID = 0x1038, PID = 0x1122;

        public PELRAVEL_NB_GE73() : base("GE73", VID, PID) { }

        /// <summary>Usages 0x04-0x65 (letters to Application key) and the eight modifiers 0xE0-0xE7.</summary>
        public static byte[] GE73_Keys_Array_AllKeys = Enumerable.Range(0x04, 0x62).Concat(Enumerable.Range(0xE0, 8)).Select(k => (byte)k).ToArray();

        /// <summary>Placeholder split, not in the sources: the first and the second half of all keys.</summary>
        public static byte[] AssassinSynchronization_Keys_Area1 = GE73_Keys_Array_AllKeys.Take(GE73_Keys_Array_AllKeys.Length / 2).ToArray();
        public static byte[] AssassinSynchronization_Keys_Area2 = GE73_Keys_Array_AllKeys.Skip(GE73_Keys_Array_AllKeys.Length / 2).ToArray();

        /// <summary>Windows virtual-key code to HID usage ID.</summary>
        public static Dictionary<int, byte> WindowsKeyToGE73KeyConverter = KeyConverter();

        static Dictionary<int, byte> KeyConverter()
        {
            var map = new Dictionary<int, byte>();
            for (int i = 0; i < 26; i++)
                map[0x41 + i] = (byte)(0x04 + i);   // A-Z
            for (int i = 0; i < 9; i++)
                map[0x31 + i] = (byte)(0x1E + i);   // 1-9
            map[0x30] = 0x27;                       // 0
            for (int i = 0; i < 12; i++)
                map[0x70 + i] = (byte)(0x3A + i);   // F1-F12
            for (int i = 0; i < 9; i++)
                map[0x61 + i] = (byte)(0x59 + i);   // keypad 1-9
            int[,] others =
            {
                {0x0D, 0x28}, {0x1B, 0x29}, {0x08, 0x2A}, {0x09, 0x2B}, {0x20, 0x2C}, {0xBD, 0x2D}, {0xBB, 0x2E},
                {0xDB, 0x2F}, {0xDD, 0x30}, {0xDC, 0x31}, {0xBA, 0x33}, {0xDE, 0x34}, {0xC0, 0x35}, {0xBC, 0x36},
                {0xBE, 0x37}, {0xBF, 0x38}, {0x14, 0x39}, {0x2C, 0x46}, {0x91, 0x47}, {0x13, 0x48}, {0x2D, 0x49},
                {0x24, 0x4A}, {0x21, 0x4B}, {0x2E, 0x4C}, {0x23, 0x4D}, {0x22, 0x4E}, {0x27, 0x4F}, {0x25, 0x50},
                {0x28, 0x51}, {0x26, 0x52}, {0x90, 0x53}, {0x6F, 0x54}, {0x6A, 0x55}, {0x6D, 0x56}, {0x6B, 0x57},
                {0x60, 0x62}, {0x6E, 0x63}, {0xE2, 0x64}, {0x5D, 0x65}, {0xA2, 0xE0}, {0xA0, 0xE1}, {0xA4, 0xE2},
                {0x5B, 0xE3}, {0xA3, 0xE4}, {0xA1, 0xE5}, {0xA5, 0xE6}, {0x5C, 0xE7}
            };
            for (int i = 0; i < others.GetLength(0); i++)
                map[others[i, 0]] = (byte)others[i, 1];
            return map;
        }

        public static bool IsDeviceConnect()
        {
            return Hardware.HasHid(VID, PID);
        }

        public bool Set_Keyboard_SyncColor_All(byte r, byte g, byte b) { return Send("Set_Keyboard_SyncColor_All", r, g, b); }
        public bool Set_Keyboard_SyncColor_Free(byte[,] keyAndRGB) { return Send("Set_Keyboard_SyncColor_Free", keyAndRGB); }
        public bool Set_Keyboard_Color_All(byte r, byte g, byte b) { return Send("Set_Keyboard_Color_All", r, g, b); }
        public bool Set_Keyboard_Color_Free(byte[,] keyAndRGB) { return Send("Set_Keyboard_Color_Free", keyAndRGB); }
        public bool Set_Back_SyncColor(byte r, byte g, byte b, int mode) { return Send("Set_Back_SyncColor", r, g, b, mode); }

        public bool Style_Keyboard_Breathe(byte[] keys, byte r, byte g, byte b, int speed, int brightness, bool apply) { return Send("Style_Keyboard_Breathe", keys, r, g, b, speed, brightness, apply); }
        public bool Style_Keyboard_Flashing(byte[] keys, byte r, byte g, byte b, int speed, int brightness, bool apply) { return Send("Style_Keyboard_Flashing", keys, r, g, b, speed, brightness, apply); }
        public bool Style_Keyboard_RainbowWave(byte[] keys, int speed, int brightness, int direction, bool apply) { return Send("Style_Keyboard_RainbowWave", keys, speed, brightness, direction, apply); }
        public bool Style_Keyboard_AssassinStealth(byte[] keys, int direction, bool apply) { return Send("Style_Keyboard_AssassinStealth", keys, direction, apply); }
        public bool Style_Keyboard_AssassinSynchronization(byte[] keys, int from, int to, bool apply) { return Send("Style_Keyboard_AssassinSynchronization", keys, from, to, apply); }
        public bool Style_Keyboard_AssassinSpecialSkill(byte r, byte g, byte b) { return Send("Style_Keyboard_AssassinSpecialSkill", r, g, b); }
        public bool Style_Keyboard_Circle(byte size, byte r, byte g, byte b) { return Send("Style_Keyboard_Circle", size, r, g, b); }
        public bool Style_Keyboard_NPCAlert() { return Send("Style_Keyboard_NPCAlert"); }
        public bool Style_Keyboard_AssassinSpartaKick() { return Send("Style_Keyboard_AssassinSpartaKick"); }

        public bool Style_Keyboard_sta_high_lv_npc(int colorIndex) { return Send("Style_Keyboard_sta_high_lv_npc", colorIndex); }
        public bool Style_Keyboard_basic_health(int colorIndex) { return Send("Style_Keyboard_basic_health", colorIndex); }
        public bool Style_Keyboard_Assassination(int colorIndex) { return Send("Style_Keyboard_Assassination", colorIndex); }
        public bool Style_Keyboard_RangeAtk(int colorIndex) { return Send("Style_Keyboard_RangeAtk", colorIndex); }
        public bool Style_Keyboard_Parry(int colorIndex) { return Send("Style_Keyboard_Parry", colorIndex); }
        public bool Style_Keyboard_Loading(int colorIndex) { return Send("Style_Keyboard_Loading", colorIndex); }
        public bool Style_Keyboard_AssassinHeadshot(int colorIndex) { return Send("Style_Keyboard_AssassinHeadshot", colorIndex); }
        public bool Style_Keyboard_Fire(int colorIndex) { return Send("Style_Keyboard_Fire", colorIndex); }
        public bool Style_Keyboard_HPPoisoned(int colorIndex) { return Send("Style_Keyboard_HPPoisoned", colorIndex); }
        public bool Style_Keyboard_LowHP(int colorIndex) { return Send("Style_Keyboard_LowHP", colorIndex); }
        public bool Style_Keyboard_AnimusPulse(int colorIndex) { return Send("Style_Keyboard_AnimusPulse", colorIndex); }
        public bool Style_Keyboard_LevelUp(int colorIndex) { return Send("Style_Keyboard_LevelUp", colorIndex); }
        public bool Style_Keyboard_Desyncronization(int colorIndex) { return Send("Style_Keyboard_Desyncronization", colorIndex); }
        public bool Style_Keyboard_LootEpic(int colorIndex) { return Send("Style_Keyboard_LootEpic", colorIndex); }
        public bool Style_Keyboard_LowOxygen(int colorIndex) { return Send("Style_Keyboard_LowOxygen", colorIndex); }
        public bool Style_Keyboard_MeleeAtk(int colorIndex) { return Send("Style_Keyboard_MeleeAtk", colorIndex); }
    }
}
