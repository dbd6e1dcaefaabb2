using System.Management;

namespace MysticLight_AllDevice
{
    /// <summary>
    /// The motherboard: what WMI tells of it, and its LED controller through MB.
    /// </summary>
    public class Class_Fun_MB
    {
        public MBInfo MB_Info;

        /// <summary>
        /// Fills MB_Info.Product from Win32_BaseBoard; with several board objects the last one
        /// wins. WMI gives no chipset type or market name, so Chipest_Type and Market stay as
        /// they are.
        /// </summary>
        public void GetWMI()
        {
            ManagementObjectSearcher mt = new ManagementObjectSearcher("select * from Win32_BaseBoard");
            foreach (ManagementObject mo in mt.Get())
            {
                MB_Info.Product = (string)mo["Product"];
            }
        }

        /// <summary>
        /// True when the board driver reports LED support.
        /// </summary>
        public bool Init_MB()
        {
            return MB.SupportLED();
        }

        public bool CloseLEDControl(bool bBackToDefault)
        {
            return MB.CloseLEDControl(bBackToDefault);
        }
    }
}
