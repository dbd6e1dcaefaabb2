// Stand-in for API_PhilipsHue.RGBColor of the Philips Hue wrapper library: a colour of three
// 0-255 channels, written to the hardware log as #RRGGBB.
namespace API_PhilipsHue
{
    public class RGBColor
    {
        internal readonly byte r;
        internal readonly byte g;
        internal readonly byte b;

        public RGBColor(byte r, byte g, byte b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }
    }
}
