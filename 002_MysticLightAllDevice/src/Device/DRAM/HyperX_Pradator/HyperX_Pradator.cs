/*
 * Counts matching memory modules and drives their lighting through register writes. IsConnected
 * asks MB.GetDRAMInfo about four addresses and keeps the count in ConnectedDeviceNumber. Both mode
 * setters go through SetSMBusControl, which hands each address, offset and value to
 * MB.SMBusControl. Every write goes to address 0x4E, and each setter opens by writing 1 to offset
 * 0xE1 and ends by writing 2 and then 3 there. The setters block the calling thread with 10 ms
 * sleeps between writes.
 */
using System.Threading;

namespace MysticLight_AllDevice.Device.DRAM.HyperX_Pradator
{
    public class HyperX_Pradator
    {
        /// <summary>
        /// Only a count is kept, not which of the four addresses matched.
        /// </summary>
        public int ConnectedDeviceNumber;

        /// <summary>
        /// Probes the four addresses 160, 162, 164 and 166 (0xA0, 0xA2, 0xA4, 0xA6). Each module
        /// whose vendor string equals "KINGSTON" exactly, compared case-sensitively, adds one.
        /// ConnectedDeviceNumber is overwritten on every call and ends in the range 0 to 4.
        /// </summary>
        public bool IsConnected()
        {
            bool r = false;
            int i = 0;
            string VendorName="";
            string PartNumber="";
            MB.GetDRAMInfo(160, out VendorName, out PartNumber);
            if (VendorName == "KINGSTON")
            {
                i++;
            }
            VendorName = "";
            MB.GetDRAMInfo(162, out VendorName, out PartNumber);
            if (VendorName == "KINGSTON")
            {
                i++;
            }
            VendorName = "";
            MB.GetDRAMInfo(164, out VendorName, out PartNumber);
            if (VendorName == "KINGSTON")
            {
                i++;
            }
            VendorName = "";
            MB.GetDRAMInfo(166, out VendorName, out PartNumber);
            if (VendorName == "KINGSTON")
            {
                i++;
            }
            ConnectedDeviceNumber = i;
            // True only when at least one address matched, so zero matches return false; for
            // example, matches at 160 and 164 give 2 and true.
            if (ConnectedDeviceNumber > 0)
            {
                r = true;
            }
            return r;
        }

        void SetSMBusControl(int addr,int offset,int data)
        {
            MB.SMBusControl(addr, offset, data);
        }

        public void SetDefaultMode(int mode)
        {
            // Writes go in a fixed order, each 10 ms after the last: 1 to 0xE1, the mode to 0xE2,
            // then 2 and 3 to 0xE1, so the call takes at least 30 ms.
            SetSMBusControl(0x4E, 0xE1, 1);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE2, mode);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 2);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 3);
        }

        /// <summary>
        /// Unlike SetDefaultMode, this writes the mode to offset 0xE4, then to style-specific
        /// offsets, then the colour to 0xEC, 0xED and 0xEE. mode is compared against Enum_Styles
        /// cast to int, so a caller passes a value such as (int)Enum_Styles.Static, which is 9. The
        /// bytes r, g and b widen to int for SetSMBusControl.
        /// </summary>
        public void SetCustomMode(int mode,byte r,byte g,byte b)
        {
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 1);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE4, mode);
            Thread.Sleep(10);
            // Any other value, including Off, ColorShift and Rainbow (1, 4 and 5), skips this block
            // and writes only the colour.
            switch (mode)
            {
                // Marquee and Meteor share the writes to 0xD1, 0xD2 and 0xDD; Meteor adds writes
                // to 0xDE and 0xDF.
                case (int)Enum_Styles.Marquee:
                    SetSMBusControl(0x4E, 0xD1, 0);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xD2, 0x60);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDD, 0x64); 
                    Thread.Sleep(10);
                    break;
                // Breathing is the only listed style that leaves 0xDD alone and writes 0x64 to
                // 0xDE instead. With its eight sleeps, the whole call sleeps 17 times, which takes
                // at least 170 ms.
                case (int)Enum_Styles.Breathing:
                    SetSMBusControl(0x4E, 0xD7, 0x05);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xD8, 0xDC);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xD9, 0x05);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDA, 0xDC);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDB, 0x05);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDC, 0xDC);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDE, 0x64);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDF, 0x00);
                    Thread.Sleep(10);
                    break;
                case (int)Enum_Styles.Flashing:
                    SetSMBusControl(0x4E, 0xD3, 0x00);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xD4, 0x50);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDB, 0x03);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDC, 0x00);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDD, 0x64);
                    Thread.Sleep(10);
                    break;
                case (int)Enum_Styles.DualFlashing:
                    SetSMBusControl(0x4E, 0xD3, 0x01);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xD4, 0x00);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDB, 0x01);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDC, 0x00);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xEA, 0x05);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xEB, 0xDC);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDD, 0x64);
                    Thread.Sleep(10);

                    break;
                case (int)Enum_Styles.Meteor:
                    SetSMBusControl(0x4E, 0xD1, 0);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xD2, 0x60);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDD, 0x64);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDE, 0x23);
                    Thread.Sleep(10);
                    SetSMBusControl(0x4E, 0xDF, 0x00);
                    break;
                // Static writes one style register, so its whole call sleeps 10 times and takes at
                // least 100 ms.
                case (int)Enum_Styles.Static:
                    SetSMBusControl(0x4E, 0xDD, 0x64);
                    Thread.Sleep(10);
                    break;
            }

            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xEC, r);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xED, g);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xEE, b);
            Thread.Sleep(10);
            // Ending with 2 and then 3 written to 0xE1 matches the end of SetDefaultMode.
            SetSMBusControl(0x4E, 0xE1, 2);
            Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 3);
            Thread.Sleep(10);
        }

        /// <summary>
        /// Values run from 1 to 9, with no zero member.
        /// </summary>
        public enum Enum_Styles 
        {
            Off = 0x01,
            Marquee = 0x02,
            Breathing = 0x03,
            ColorShift = 0x04,
            Rainbow = 0x05,
            Flashing = 0x06,
            DualFlashing = 0x07,
            Meteor = 0x08,
            Static = 0x09
        }
    }
}
