// Stand-in for the DRAM lighting kits AllDevice names and the sources lack: DRAM_Control (which kits
// are fitted) and the five kit classes. A kit is fitted when a "dram <addr> <manufacturer> <part>" line
// of the hardware description names its maker; the manufacturer is compared with everything but
// letters removed, ignoring case:
//   CORSAIR  part number starting "CMW" (the RGB PRO series)  -> CORSAIR_Vengeance_Pro
//   CORSAIR  any other part number                          -> CORSAIR_Vengeance
//   GSKILL (G.SKILL) -> GSkill_TirdentZ,  PATRIOT -> PATRIOT,  VCOLOR (V-COLOR) -> VColor_Skywalker
// Every call that reaches a fitted kit is a line in the hardware log ("<kit> call(args)").
using System;
using System.Linq;
using StandIn;

namespace MysticLight_AllDevice.Device.DRAM
{
    public class DRAM_Control
    {
        public bool bCorsairDRAM;
        public bool bCorsairProDRAM;
        public bool bGSKILLDRAM;
        public bool bPATRIOTDRAM;
        public bool bVCOLOR;

        public void CheckDRAMConnected()
        {
            bCorsairDRAM = Fitted("CORSAIR_Vengeance");
            bCorsairProDRAM = Fitted("CORSAIR_Vengeance_Pro");
            bGSKILLDRAM = Fitted("GSkill_TirdentZ");
            bPATRIOTDRAM = Fitted("PATRIOT");
            bVCOLOR = Fitted("VColor_Skywalker");
        }

        /// <summary>The kit class a "dram" line names, or null.</summary>
        static string Kit(string[] dram)
        {
            if (dram.Length < 2)
                return null;
            string maker = new string(dram[1].Where(char.IsLetter).ToArray()).ToUpperInvariant();
            switch (maker)
            {
                case "CORSAIR":
                    return dram.Length > 2 && dram[2].StartsWith("CMW", StringComparison.OrdinalIgnoreCase) ? "CORSAIR_Vengeance_Pro" : "CORSAIR_Vengeance";
                case "GSKILL":
                    return "GSkill_TirdentZ";
                case "PATRIOT":
                    return "PATRIOT";
                case "VCOLOR":
                    return "VColor_Skywalker";
                default:
                    return null;
            }
        }

        internal static bool Fitted(string kit)
        {
            return Hardware.Items("dram").Any(w => Kit(w) == kit);
        }

        /// <summary>Logs the call when the kit is fitted.</summary>
        internal static bool Send(string kit, string call, params object[] args)
        {
            if (!Fitted(kit))
                return false;
            Hardware.Log(kit, call, args);
            return true;
        }
    }
}

namespace MysticLight_AllDevice.Device.DRAM.CORSAIR_Vengeance
{
    public static class CORSAIR_Vengeance
    {
        public static bool Style_Static(byte r, byte g, byte b) { return DRAM_Control.Send("CORSAIR_Vengeance", "Style_Static", r, g, b); }
        public static bool Style_Breathe(byte r, byte g, byte b) { return DRAM_Control.Send("CORSAIR_Vengeance", "Style_Breathe", r, g, b); }
        public static bool Style_Flashing(byte r, byte g, byte b) { return DRAM_Control.Send("CORSAIR_Vengeance", "Style_Flashing", r, g, b); }
        public static bool Style_Rainbow() { return DRAM_Control.Send("CORSAIR_Vengeance", "Style_Rainbow"); }
    }

    public static class CORSAIR_Vengeance_Pro
    {
        public static bool Style_Static(byte r, byte g, byte b) { return DRAM_Control.Send("CORSAIR_Vengeance_Pro", "Style_Static", r, g, b); }
        public static bool Style_Breathe(byte r, byte g, byte b) { return DRAM_Control.Send("CORSAIR_Vengeance_Pro", "Style_Breathe", r, g, b); }
        public static bool Style_Flashing(byte r, byte g, byte b) { return DRAM_Control.Send("CORSAIR_Vengeance_Pro", "Style_Flashing", r, g, b); }
        public static bool Style_Rainbow() { return DRAM_Control.Send("CORSAIR_Vengeance_Pro", "Style_Rainbow"); }
    }
}

namespace MysticLight_AllDevice.Device.DRAM.GSkill_TirdentZ
{
    public static class GSkill_TirdentZ
    {
        public static bool Init() { return DRAM_Control.Send("GSkill_TirdentZ", "Init"); }
        public static bool Close() { return DRAM_Control.Send("GSkill_TirdentZ", "Close"); }
        public static bool Style_Static(byte r, byte g, byte b) { return DRAM_Control.Send("GSkill_TirdentZ", "Style_Static", r, g, b); }
        public static bool Style_Breathe(byte r, byte g, byte b) { return DRAM_Control.Send("GSkill_TirdentZ", "Style_Breathe", r, g, b); }
        public static bool Style_Flashing(byte r, byte g, byte b) { return DRAM_Control.Send("GSkill_TirdentZ", "Style_Flashing", r, g, b); }
        public static bool Style_Rainbow() { return DRAM_Control.Send("GSkill_TirdentZ", "Style_Rainbow"); }
    }
}

namespace MysticLight_AllDevice.Device.DRAM.PATRIOT
{
    public static class PATRIOT
    {
        public static bool Initial() { return DRAM_Control.Send("PATRIOT", "Initial"); }
        public static bool Release() { return DRAM_Control.Send("PATRIOT", "Release"); }
        public static bool Style_Static(byte r, byte g, byte b) { return DRAM_Control.Send("PATRIOT", "Style_Static", r, g, b); }
        public static bool Style_Breathe(byte r, byte g, byte b) { return DRAM_Control.Send("PATRIOT", "Style_Breathe", r, g, b); }
        public static bool Style_Flashing(byte r, byte g, byte b) { return DRAM_Control.Send("PATRIOT", "Style_Flashing", r, g, b); }
        public static bool Style_Rainbow() { return DRAM_Control.Send("PATRIOT", "Style_Rainbow"); }
    }
}

namespace MysticLight_AllDevice.Device.DRAM.VColor_Skywalker
{
    public static class VColor_Skywalker
    {
        public static bool Style_Static(byte r, byte g, byte b) { return DRAM_Control.Send("VColor_Skywalker", "Style_Static", r, g, b); }
        public static bool Style_Breathe(byte r, byte g, byte b) { return DRAM_Control.Send("VColor_Skywalker", "Style_Breathe", r, g, b); }
        public static bool Style_Flashing(byte r, byte g, byte b) { return DRAM_Control.Send("VColor_Skywalker", "Style_Flashing", r, g, b); }
        public static bool Style_Rainbow() { return DRAM_Control.Send("VColor_Skywalker", "Style_Rainbow"); }
    }
}
