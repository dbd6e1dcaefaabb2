/*
 * Sets up all lighting devices and sorts them into three named style groups: keyboards, general
 * devices and a monitor group. The constructor runs Init_AllDevice before building the groups. The
 * groups sit in a list whose indexes 0, 1 and 2 follow the order in which they are added.
 */
using System;
using System.Collections.Generic;
using MysticLight_AllDevice.Device;

namespace MysticLight_AllDevice
{
    class GameLink
    {
        /// <summary>
        /// Created together with each GameLink, so every GameLink owns its own AllDevice instance.
        /// </summary>
        Device.AllDevice Device_AllLED = new Device.AllDevice();
        List<StyleGroup> List_GroupData = new List<StyleGroup>();

        public GameLink()
        {
            Device_AllLED.Init_AllDevice();
            AddStyleGroupToList();
        }

        /// <summary>
        /// Each group is reached by index right after its Add, so inserting a new group between
        /// these blocks shifts the indexes the later lines depend on. AddDevice skips a device
        /// already in the group, so listing one twice adds it only once.
        /// </summary>
        private void AddStyleGroupToList()
        {
            List_GroupData.Add(new StyleGroup());
            List_GroupData[0].GroupName = "KeyboardDevice";
            List_GroupData[0].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.GK80);
            List_GroupData[0].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.SCARIII);

            List_GroupData.Add(new StyleGroup());
            List_GroupData[1].GroupName = "GeneralDevice";
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.MB_Z390);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.MB_X570);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.SCARIIIPUSB_SSLeft);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.SCARIIIPUSB_SSRight);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.SCARIIIPUSB_EPIC);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.VGA_6600XT);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.CB_CooperBar);
            List_GroupData[1].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.MB_Z490ACEBERIL);
            List_GroupData.Add(new StyleGroup());
            List_GroupData[2].GroupName = "MonitorDevice";
            List_GroupData[2].AddDevice((int)Device.AllDevice.Enum_VALLARADevices.MonitorDisable);
        }

        /// <summary>
        /// Values follow declaration order from 0: Circle is 0, Cross 1 and Arror 2. Reordering the
        /// names changes the number each one stands for.
        /// </summary>
        public enum Enum_Styles_KeyboardStyles
        {
            Circle,
            Cross,
            Arror
        }

        /// <summary>
        /// Game event names, numbered from 0 in declaration order, from login at 0 to debuff_poison
        /// at 19.
        /// </summary>
        public enum Enum_Styles_AssassinCreedOdyssey
        {
            login,
            loading,
            animation,
            sta_level_up,
            sta_low_hp,
            sta_stealth,
            sta_head_shot,
            cast_animus_pulse,
            cast_meditate_night,
            cast_meditate_day,
            cast_synchronization,
            atk_predator_shot,
            atk_predator_shot_target,
            atk_kick,
            atk_assassinate,
            atk_parry,
            buff_speed_boost,
            buff_shoot_bonus,
            debuff_fire,
            debuff_poison
        }

        /// <summary>
        /// off is 0 and is also the default style argument of Set_GroupsStyle.
        /// </summary>
        public enum Enum_Styles_GeneralStyles
        {
            off,
            Static,
            Breathe,
            Flashing
        }

        public bool Set_GroupsStyle(UInt32 activeGroupsFlag = 0xFFFFFFFF, Int32 style = (int)Enum_Styles_GeneralStyles.off, byte r = 0, byte g = 0, byte b = 0, int Param1 = 0, int Param2 = 0)
        {
            return false;
        }
    }
}
