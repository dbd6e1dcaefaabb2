/*
 * Controls the lighting of a HID device under vendor 0x0D22 through 9-byte feature reports that
 * carry 0xC4 at byte 1. IsDeviceConnect picks the product ID by probing four in a fixed order.
 * Init opens that device and applies a default style to every LED, and the other methods send
 * commands through the stored handle. Lighting writes put an address at byte 4 and a value at byte
 * 5. LED n owns four addresses starting at 12 + 4n (style and brightness, red, green, blue), and
 * LED number 11 loops over LEDs 0 to 10.
 */
using System;
using MsiHid;

namespace MysticLight_AllDevice.Device.Mouse.GM70
{
    public class GM70_Sync
    {
        /// <summary>
        /// Product ID that Init opens. It stays 0x0D7C until IsDeviceConnect finds a connected
        /// model.
        /// </summary>
        private ushort Pid = 0x0D7C;

        /// <summary>
        /// new IntPtr() equals IntPtr.Zero, so the handle is zero until Init opens the device.
        /// </summary>
        private IntPtr Device_GM70 = new IntPtr();

        public bool Init()
        {
            // Called only for its effect on Pid; its result is ignored. If no model answers, Pid
            // keeps its previous value and the open below still uses it.
            IsDeviceConnect();
            Device_GM70 = HID_Basic.openMyDevice(0x0D22, Pid);
            if (Device_GM70 != IntPtr.Zero)
            {
                // LED 11 means all LEDs, so style 0x01, brightness 15 and speed 5 go to LEDs 0 to
                // 10 before Init reports success.
                SetColor_StyleAndBrightness(0x0B, 0x01, 0x0F, 0x05);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Tries 0x0D70, 0x0D7A, 0x0D7B, then 0x0D7C, and stores the first one whose connect check
        /// returns exactly 1.
        /// </summary>
        public bool IsDeviceConnect()
        {
            int iRet = 0;
            iRet = HID_Basic.IsDeviceConnect(0x0D22, 0x0D70);
            if (iRet == 1)
            {
                Pid = 0x0D70;
                return true;
            }

            iRet = HID_Basic.IsDeviceConnect(0x0D22, 0x0D7A);
            if (iRet == 1)
            {
                Pid = 0x0D7A;
                return true;
            }

            iRet = HID_Basic.IsDeviceConnect(0x0D22, 0x0D7B);
            if (iRet == 1)
            {
                Pid = 0x0D7B;
                return true;
            }

            iRet = HID_Basic.IsDeviceConnect(0x0D22, 0x0D7C);
            if (iRet == 1)
            {
                Pid = 0x0D7C;
                return true;
            }
            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 關閉 HID Device
        /// </summary>
        public bool CloseDevice()
        {
            int iRet = HID_Basic.CloseDevice(Device_GM70);
            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 恢復預設值
        /// </summary>
        public bool ResetProfileToDefault()
        {
            // Sends four commands from one reused buffer, so bytes set for an earlier command stay
            // unless overwritten. Byte 4 is 0 for the first two commands, 0x03 for the third and 0
            // for the last.
            int iRet = 0x01;
            byte[] dataBuf = new byte[9];

            dataBuf[0x01] = 0xC4;
            dataBuf[0x02] = 0x03;
            dataBuf[0x03] = 0x03;
            iRet &= HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);

            dataBuf[0x01] = 0xC4;
            dataBuf[0x02] = 0x0A;
            dataBuf[0x03] = 0x05;
            iRet &= HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);

            dataBuf[0x01] = 0xC4;
            dataBuf[0x02] = 0x03;
            dataBuf[0x03] = 0x03;
            dataBuf[0x04] = 0x03;
            iRet &= HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);

            System.Threading.Thread.Sleep(500);

            dataBuf[0x01] = 0xC4;
            dataBuf[0x02] = 0x00;
            dataBuf[0x03] = 0x00;
            dataBuf[0x04] = 0x00;
            iRet &= HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
            // iRet is ANDed with all four results, so a single result of 0 makes the method return
            // false.
            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 設定目前暫存
        /// </summary>
        public bool SetCurrentProfile(byte nProfile)
        {
            // Sends C4 07 with nProfile in byte 3, passing the value on without a range check.
            int iRet;
            byte[] dataBuf = new byte[9];

            dataBuf[0x01] = 0xC4;
            dataBuf[0x02] = 0x07;
            dataBuf[0x03] = nProfile;

            iRet = HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);

            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

		}
		/// <summary>
		/// 設定模式、亮度、速度
		/// </summary>
		/// <param name="LedNumber">Led Number (0~11), 11:All</param>
		/// <param name="Style">[3:0] Mod: 1-10, 
		///						[5:4] 2:background 0:round,
		///						[7:6] 0:close 1:open
		/// </param>
		/// <param name="Brightness">Brightness 0-15</param>
		/// <param name="Speed">0-9</param> 
		public void SetColor_StyleAndBrightness(byte LedNumber, byte Style, byte Brightness, byte Speed = 5)
        {
            // Returns nothing, and the SetFeature results are discarded, so a failed write is not
            // reported. The colour setters below behave the same way.
            byte[] dataBuf = new byte[9];

			dataBuf[0x01] = 0xC4;
			dataBuf[0x02] = 0x0F;

			if (Brightness > 15)
			{
				Brightness = 15;
			}
            // Brightness fills the high nibble and Style is added below it: Style 0x01 with
            // Brightness 15 gives 1 + 240 = 0xF1. A Style above 15 carries into the brightness
            // bits, and the byte cast drops anything above 0xFF.
            dataBuf[0x05] = (byte)(Style + Brightness * 16);	
            dataBuf[0x06] = Speed;

            if (LedNumber != 11)
            {
				// The style address of LED n is 12 + 4n, so LED 0 is 12 and LED 10 is 52.
				dataBuf[0x04] = (byte)((12 + 4 * LedNumber));
				HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
            }
			else
            {
				// LED 11 covers LEDs 0 to 10, and unlike the colour setters there is no pause
				// between reports.
				for (byte i = 0; i < 11; i++)
				{
					dataBuf[0x04] = (byte)((12 + 4 * i));
					HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
				}

			}
		}
		/// <summary>
		/// 設定紅
		/// </summary>
		/// <param name="LedNumber">Led Number (0~11), 11:All</param>
		/// <param name="value">[7:0] Red 0-255</param>
		public void SetColor_R(byte LedNumber, byte value)
        {
            byte[] dataBuf = new byte[9];

			dataBuf[0x01] = 0xC4;
			dataBuf[0x02] = 0x0F;
			dataBuf[0x05] = value;

            if (LedNumber != 11)
            {
                // Red sits one address after the style byte, at 13 + 4n, and each report is
                // followed by a 20 ms (0x14) pause.
                dataBuf[0x04] = (byte)((13 + 4 * LedNumber));
                HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
                System.Threading.Thread.Sleep(0x14);
            }
			else
            {
				for (byte i = 0; i < 11; i++)
				{
					dataBuf[0x04] = (byte)((13 + 4 * i));
					HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
					System.Threading.Thread.Sleep(0x14);
				}
			}
		}
		/// <summary>
		/// 設定綠
		/// </summary>
		/// <param name="LedNumber">Led Number (0~11), 11:All</param>
		/// <param name="value">[7:0] Green 0-255</param>
		public void SetColor_G(byte LedNumber, byte value)
		{
			byte[] dataBuf = new byte[9];
			
			dataBuf[0x01] = 0xC4;
			dataBuf[0x02] = 0x0F;
			dataBuf[0x05] = value;

			if (LedNumber != 11)
			{
				// Green address is 14 + 4n, with the same 20 ms pause after each report.
				dataBuf[0x04] = (byte)((14 + 4 * LedNumber));
				HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
				System.Threading.Thread.Sleep(0x14);
			}
			else
			{
				for (byte i = 0; i < 11; i++)
				{
					dataBuf[0x04] = (byte)((14 + 4 * i));
					HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
					System.Threading.Thread.Sleep(0x14);
				}
			}
		}
		/// <summary>
		/// 設定藍
		/// </summary>
		/// <param name="LedNumber">Led Number (0~11), 11:All</param>
		/// <param name="value">[7:0]Blue 0-255</param>
		public void SetColor_B(byte LedNumber, byte value)
		{
			byte[] dataBuf = new byte[9];
			
			dataBuf[0x01] = 0xC4;
			dataBuf[0x02] = 0x0F;
			dataBuf[0x05] = value;

			if (LedNumber != 11)
			{
				// Blue address is 15 + 4n; for example, LED 2 is 23.
				dataBuf[0x04] = (byte)((15 + 4 * LedNumber));
				HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
				System.Threading.Thread.Sleep(0x14);
			}
			else
			{
				for (byte i = 0; i < 11; i++)
				{
					dataBuf[0x04] = (byte)((15 + 4 * i));
					HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
					System.Threading.Thread.Sleep(0x14);
					
				}
			}
		}
		/// <summary>
		/// 設定紅綠藍
		/// </summary>
		/// <param name="LedNumber"> Led Number (0~11), 11:All</param>
		/// <param name="R">[7:0] Red 0-255</param>
		/// <param name="G">[7:0] Green 0-255</param>
		/// <param name="B">[7:0] Blue 0-255</param>
		public void SetColor_RGB(byte LedNumber, byte R, byte G, byte B)
        {
            // Three separate passes, each with its own 20 ms pauses. For LED 11 that is 33 reports
            // and at least 660 ms.
            SetColor_R(LedNumber, R);
            SetColor_G(LedNumber, G);
            SetColor_B(LedNumber, B);

		}
		/// <summary>
		/// 設定馬奇里
		/// </summary>
		/// <param name="speed">[3:0]Speed 1-9</param>
		public void SetMarquee1(byte speed)
        {
            byte[] dataBuf = new byte[9];
			
			dataBuf[0x01] = 0xC4;
			dataBuf[0x02] = 0x0F;

			// Writes 5 to address 129 first, then the five values below to addresses 0x82 to 0x86,
			// with 20 ms after each.
			dataBuf[0x04] = 129;
			dataBuf[0x05] = 5;

			HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);

			for (byte i = 0; i < 5; i++)
			{
			   dataBuf[0x04] = (byte)((0x82 + i));
				switch (i)
				{
					case 0:
						dataBuf[0x05] = 0x05;
						break;
					case 1:
						dataBuf[0x05] = 0x16;
						break;
					case 2:
						dataBuf[0x05] = 0x27;
						break;
					case 3:
						dataBuf[0x05] = 0x38;
						break;
					case 4:
						dataBuf[0x05] = 0x49;
						break;
					case 5:
						dataBuf[0x05] = 0x05;
						break;
				}
                HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
                System.Threading.Thread.Sleep(0x14);
			}

			// The speed goes to address 0x80 last, after all the other marquee values, and is not
			// range-checked.
			dataBuf[0x04] = 0x80; //Mode
			dataBuf[0x05] = speed;//Speed
			HID_Basic.SetFeature(Device_GM70, dataBuf, (ulong)dataBuf.Length);
            System.Threading.Thread.Sleep(0x14);
        }


    }
}
