/*
 * Two LED drivers built on static MB methods. MB_SIO_LED switches the LED on or off and passes
 * colours cut to 4 bits per channel. MB_SIOEC_LED writes full 8-bit colours and sets a mode in the
 * low bits of the value at (0x08, 0x00) by read-modify-write.
 */
namespace MysticLight_AllDevice.Device.MB_SIO
{
    public class MB_SIO_LED
    {
        internal MB_SIO_LED()
        {

        }

        internal void Style_Off()
        {
            MB.LEDControl((int)LEDMode.OFF);
        }
        internal void Style_Static(byte r, byte g, byte b)
        {
            bool result = true;
            result &= MB.LEDControl((int)LEDMode.ON);
            // Shifting right by 4 keeps the top four bits: 255 becomes 15, 200 becomes 12, and
            // anything below 16 becomes 0.
            result &= MB.SetColorMode((byte)(r >> 4), (byte)(g >> 4), (byte)(b >> 4));
        }

        internal void Style_Breathe(byte r, byte g, byte b)
        {
            MB.LEDControl((int)LEDMode.ON);
            MB.SetColorMode((byte)(r >> 4), (byte)(g >> 4), (byte)(b >> 4));
            MB.SetBreathingMode();
        }

        internal void Style_Flashing(byte r, byte g, byte b)
        {
            MB.LEDControl((int)LEDMode.ON);
            MB.SetColorMode((byte)(r >> 4), (byte)(g >> 4), (byte)(b >> 4));
            MB.SetFlashingMode();
        }

        internal void Style_Rainbow()
        {
            MB.LEDControl((int)LEDMode.ON);
            MB.SetRainbowMode();
        }

        enum LEDMode
        {
            OFF = 0x13,
            ON = 0x15,
        }
    }
    public class MB_SIOEC_LED
    {
        /// <summary>
        /// Scratch value for the read-modify-write of (0x08, 0x00), kept between calls.
        /// </summary>
        private int ECTemp;
        internal MB_SIOEC_LED()
        {
        }

        internal void Style_Off()
        {
            Style_Static(0x00, 0x00, 0x00);
        }

        internal void Style_Static(byte r, byte g, byte b)
        {
            MB.GetECSpace(0x08, 0x00, out ECTemp);
            // Static clears bits 0 and 1 and keeps the rest, so 0b10110111 becomes 0b10110100. Off
            // is Static with black.
            ECTemp &= 0b11111100;
            MB.SetECSpace(0x08, 0x00, ECTemp);
            MB.SetECSpace(0x08, 0x02, r);
            MB.SetECSpace(0x08, 0x03, g);
            MB.SetECSpace(0x08, 0x04, b);
        }
        internal void Style_Breathe()
        {
            MB.GetECSpace(0x08, 0x00, out ECTemp);
            // Clears bits 0 to 2 before setting the mode, so 0b10110111 becomes 0b10110010. The
            // colour bytes at 2 to 4 are left untouched.
            ECTemp &= 0b11111000;
            ECTemp |= 0x02;
            MB.SetECSpace(0x08, 0x00, ECTemp);
        }

        internal void Style_Rainbow()
        {
            MB.GetECSpace(0x08, 0x00, out ECTemp);
            ECTemp &= 0b11111000;
            ECTemp |= 0x01;
            MB.SetECSpace(0x08, 0x00, ECTemp);
        }
    }
}
