// Stand-in for CoreAudioApi.MMDevice, AudioEndpointVolume, AudioMeterInformation and
// AudioMeterInformationChannels of the CoreAudioApi wrapper (Windows IMMDevice,
// IAudioEndpointVolume, IAudioMeterInformation): the render endpoint whose left and right peak
// levels (0 to 1) are the hardware description's "audio <left> <right>" line (the first one), read
// afresh on every read; the master peak is the larger of the two. Once the line is gone, a read
// throws COMException AUDCLNT_E_DEVICE_INVALIDATED (0x88890004), as for an unplugged device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using StandIn;

namespace CoreAudioApi
{
    public class MMDevice
    {
        public AudioMeterInformation AudioMeterInformation
        {
            get { return new AudioMeterInformation(); }
        }

        public AudioEndpointVolume AudioEndpointVolume
        {
            get { return new AudioEndpointVolume(); }
        }

        /// <summary>The left and right peak levels of the description's audio line.</summary>
        internal static float[] Peaks()
        {
            List<string[]> audio = Hardware.Items("audio");
            if (audio.Count == 0)
                throw new COMException("The audio endpoint device has been unplugged.", unchecked((int)0x88890004));
            return new[] { float.Parse(audio[0][0], CultureInfo.InvariantCulture), float.Parse(audio[0][1], CultureInfo.InvariantCulture) };
        }
    }

    public class AudioEndpointVolume
    {
        /// <summary>The description has no mute: false while the endpoint is there.</summary>
        public bool Mute
        {
            get
            {
                MMDevice.Peaks();
                return false;
            }
        }
    }

    public class AudioMeterInformation
    {
        public float MasterPeakValue
        {
            get
            {
                float[] peaks = MMDevice.Peaks();
                return Math.Max(peaks[0], peaks[1]);
            }
        }

        public AudioMeterInformationChannels PeakValues
        {
            get { return new AudioMeterInformationChannels(); }
        }
    }

    public class AudioMeterInformationChannels
    {
        /// <summary>Channel 0 left, 1 right.</summary>
        public float this[int index]
        {
            get { return MMDevice.Peaks()[index]; }
        }
    }
}
