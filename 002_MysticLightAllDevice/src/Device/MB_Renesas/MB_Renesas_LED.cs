/*
 * Sets an LED style through sequences of MB.SMBusControl calls, each passing 0x52 first, then a
 * byte that differs per step, then a value byte.
 */
namespace MysticLight_AllDevice.Device.MB_Renesas
{
    public class MB_Renesas_LED
    {
        internal MB_Renesas_LED()
        {

        }

        internal void Style_Off()
        {
            MB.SMBusControl(0x52, 0x80, 0xFF);
            MB.SMBusControl(0x52, 0x9F, 0x00);
            MB.SMBusControl(0x52, 0x9F, 0x02);
        }

        internal void Style_Static(byte r, byte g, byte b)
        {
            // Each style begins with the whole Style_Off sequence. The colour styles then resend
            // 0x80 with 0xFF and write the colour at 0x88 to 0x8A.
            Style_Off();
            MB.SMBusControl(0x52, 0x80, 0xFF);
            MB.SMBusControl(0x52, 0x88, r);
            MB.SMBusControl(0x52, 0x89, g);
            MB.SMBusControl(0x52, 0x8A, b);
        }

        internal void Style_Breathe(byte r, byte g, byte b)
        {
            Style_Off();
            MB.SMBusControl(0x52, 0x80, 0xFF);
            MB.SMBusControl(0x52, 0x88, r);
            MB.SMBusControl(0x52, 0x89, g);
            MB.SMBusControl(0x52, 0x8A, b);
            // Breathe and Flashing each equal Static plus one more write, 0x90 or 0x91 with 0x00.
            MB.SMBusControl(0x52, 0x90, 0x00);
        }

        internal void Style_Flashing(byte r, byte g, byte b)
        {
            Style_Off();
            MB.SMBusControl(0x52, 0x80, 0xFF);
            MB.SMBusControl(0x52, 0x88, r);
            MB.SMBusControl(0x52, 0x89, g);
            MB.SMBusControl(0x52, 0x8A, b);
            MB.SMBusControl(0x52, 0x91, 0x00);
        }

        internal void Style_Rainbow()
        {
            Style_Off();
            MB.SMBusControl(0x52, 0x95, 0x00);
        }
    }
}
