/*
 * Drives a lighting device over SMBus by writing single register values to address 0x4E, with a 10
 * ms pause after each write. Every write goes through SetSMBusControl, which chooses one of two
 * write paths based on MainData.bX299. SetDefaultMode selects a built-in mode. SetCustomMode
 * selects a mode, writes that mode's parameters and then an RGB color. Both start by writing 1 to
 * register 0xE1 and finish by writing 2 and then 3 to it, so any new writes must stay inside that
 * framing.
 */
using MysticLight_AllDevice;

namespace UC_Mystic_Light
{
    public class HyperX_Pradator
    {
        public HyperX_Pradator()
        {

        }

        /// <summary>
        /// Routes one register write. When MainData.bX299 is set, only offset and data are passed
        /// on and addr is not used; otherwise all three go to MB.SMBusControl. The early return
        /// keeps the two paths apart.
        /// </summary>
        private void SetSMBusControl(int addr, int offset, int data)
        {
            if(MainData.bX299)
            {
                MB.ControlKingStonDRAMLED_X299(offset, data);
                return;
            }
            MB.SMBusControl(addr, offset, data);
        }

        /// <summary>
        /// Writes the mode number to register 0xE2 between the opening 1 and the closing 2 and 3 on
        /// 0xE1. No color registers are written, unlike in SetCustomMode.
        /// </summary>
        public void SetDefaultMode(int mode)
        {
            SetSMBusControl(0x4E, 0xE1, 1);// Pec
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE2, mode);// Mode
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 2);// Apply
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 3);// End
        }

        /// <summary>
        /// Uses the same 0xE1 framing as SetDefaultMode, but the mode goes to register 0xE4 instead
        /// of 0xE2. The color writes to 0xEC–0xEE and the closing pair follow the switch for every
        /// mode, including modes that have no case below.
        /// </summary>
        public void SetCustomMode(int mode, byte r, byte g, byte b)
        {
            SetSMBusControl(0x4E, 0xE1, 1);// Custom
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE4, mode);// Mode
            System.Threading.Thread.Sleep(10);

            // Only modes 2, 3, 6, 7, 8 and 9 write extra registers; a value such as 1, 4 or 5 goes
            // straight to the color writes. A register's meaning depends on the mode: 0xDB and
            // 0xDC carry gamma values in case 3 but speed and direction in cases 6 and 7.
            switch (mode)
            {
                case 2:
                    {
                        // The cycle value is split across two registers, 0 in 0xD1 and 0x60 in
                        // 0xD2. Case 8 writes the same pair.
                        SetSMBusControl(0x4E, 0xD1, 0);//Breath_ChangeCycle-Low
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xD2, 0x60);//Breath_ChangeCycle-High
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDD, 100);// Brightness
                    }
                    break;
                case 3:
                    {
                        SetSMBusControl(0x4E, 0xD7, 5);//Gamma1
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xD8, 220);
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xD9, 05);//Gamma2
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDA, 220);
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDB, 05);//Gamma3
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDC, 220);
                        System.Threading.Thread.Sleep(10);
                        // In this case brightness goes to 0xDE, whereas the other cases write it
                        // to 0xDD.
                        SetSMBusControl(0x4E, 0xDE, 100);// Brightness
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDF, 0);// Speed
                        break;
                    }
                case 6:
                    {
                        SetSMBusControl(0x4E, 0xD3, 0);//MSI_Marquee_ColorNum
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xD4, 0x50);//Color
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDB, 3);//Speed
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDC, 0);// Direction
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDD, 100);// Brightness
                        break;
                    }

                case 7:
                    {
                        SetSMBusControl(0x4E, 0xD3, 1);//Meteor_ColorNum
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xD4, 0);
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDB, 1);//Speed
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDC, 0);// Direction
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xEA, 5);// Color
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xEB, 0xDC);// Color
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDD, 100);// Brightness
                        System.Threading.Thread.Sleep(10);
                        break;
                    }

                case 8://WaterDrop
                    {
                        // Repeats the case 2 cycle and brightness writes, then adds 0x23 to 0xDE
                        // and 0 to 0xDF.
                        SetSMBusControl(0x4E, 0xD1, 0);
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xD2, 0x60);
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDD, 100);
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDE, 0x23);//Speed
                        System.Threading.Thread.Sleep(10);
                        SetSMBusControl(0x4E, 0xDF, 0);
                        break;
                    }

                case 9://MSIRainbow
                    {
                        SetSMBusControl(0x4E, 0xDD, 100);
                        System.Threading.Thread.Sleep(10);
                        break;
                    }
            }
            // Some cases break without a trailing pause, so this pause keeps a gap before the
            // color writes in every path.
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xEC, r);// R
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xED, g);// G
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xEE, b);// B
            System.Threading.Thread.Sleep(10);
            // Writing 2 and then 3 to 0xE1 closes the sequence opened by the 1 at the top, as in
            // SetDefaultMode.
            SetSMBusControl(0x4E, 0xE1, 2);// Apply
            System.Threading.Thread.Sleep(10);
            SetSMBusControl(0x4E, 0xE1, 3);// End
        }
    }
}
