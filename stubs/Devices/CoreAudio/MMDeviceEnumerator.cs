// Stand-in for CoreAudioApi.MMDeviceEnumerator and MMDeviceCollection of the CoreAudioApi wrapper
// (Windows IMMDeviceEnumerator): the machine has one active render endpoint while the hardware
// description has an "audio <left> <right>" line, and none otherwise.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StandIn;

namespace CoreAudioApi
{
    public class MMDeviceEnumerator
    {
        /// <summary>The endpoints of that flow in one of those states, read afresh.</summary>
        public MMDeviceCollection EnumerateAudioEndPoints(EDataFlow dataFlow, EDeviceState dwStateMask)
        {
            List<MMDevice> devices = new List<MMDevice>();
            if (dataFlow == EDataFlow.eRender && (dwStateMask & EDeviceState.DEVICE_STATE_ACTIVE) != 0 && Hardware.Items("audio").Count > 0)
                devices.Add(new MMDevice());
            return new MMDeviceCollection(devices);
        }

        /// <summary>Throws COMException E_NOTFOUND (0x80070490) when there is no endpoint, as Windows does.</summary>
        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            if (dataFlow != EDataFlow.eRender || Hardware.Items("audio").Count == 0)
                throw new COMException("Element not found.", unchecked((int)0x80070490));
            return new MMDevice();
        }
    }

    public class MMDeviceCollection
    {
        private readonly List<MMDevice> devices;

        internal MMDeviceCollection(List<MMDevice> devices)
        {
            this.devices = devices;
        }

        public int Count
        {
            get { return devices.Count; }
        }
    }
}
