// Stand-in for the enumerations of the CoreAudioApi wrapper (Windows Core Audio, mmdeviceapi.h),
// with the members the callers name and their Windows values.
using System;

namespace CoreAudioApi
{
    public enum EDataFlow
    {
        eRender = 0
    }

    public enum ERole
    {
        eMultimedia = 1
    }

    [Flags]
    public enum EDeviceState
    {
        DEVICE_STATE_ACTIVE = 0x1
    }
}
