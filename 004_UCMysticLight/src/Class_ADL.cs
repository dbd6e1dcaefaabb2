using System;
using System.Timers;
using System.Runtime.InteropServices;


namespace UC_Mystic_Light
{
    /// <summary>
    /// P/Invoke declarations for ADL.dll, called with ADL adapter indexes, never list positions. By
    /// default a Boolean return marshals as a 4-byte Win32 BOOL, so each native function must
    /// return an int-sized value. Out parameters are written by the native side.
    /// </summary>
    public class Class_ADL
    {
        /// <summary>
        /// Relative path: the loader must reach the DLL from the running process, or the first call
        /// into any function here throws DllNotFoundException. Every declaration shares this one
        /// DLL, so moving it breaks them all. It is used inside DllImport attributes, so it must
        /// stay a compile-time constant.
        /// </summary>
        public const string ADL_DLL_FileName = @"..\Lib\ADL.dll";

        /// <summary>
        /// This function initializes the ADL Library object.
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_Initialize();

        /// <summary>
        /// This function Unload the ADL Library object.
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_Unload();

        /// <summary>
        /// This function returns the number of ADL-enabled GPUs in the system.
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_GetGPUCounts(out Int32 GpuCounts);

        /// <summary>
        /// This function returns the current graphics information values
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_GetGraphicsInfo(Int32 iAdapterIndex, out ADL_GraphicsInfo graphicsInfo);

        /// <summary>
        /// This function returns the current fan speed
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_GetFanSpeed(int iAdapterIndex, out int FanSpeed);




        #region == ADL_SetFanSpeedPercent ==
        /// <summary>
        /// 設定顯卡風扇速度SetFan
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetFanSpeedPercent(int iAdapterIndex, int FanSpeedPercent);
        #endregion



        #region == ADL_SetGPUClock ==
        /// <summary>
        /// 設定GPU Clock資訊
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetGPUClock(int iAdapterIndex, int GPUClock, int MemoryClock, int KeepGPUClock, int KeepMemoryClock);
        #endregion

        #region == ADL_SetGPUClock_Destroy ==
        /// <summary>
        /// 刪除GPU Clock資訊
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetGPUClock_Destroy(int iAdapterIndex, int GPUClock, int MemoryClock, int KeepGPUClock, int KeepMemoryClock);
        #endregion



        #region == ADL_SetDefaultFanSpeed ==
        /// <summary>
        /// 恢復原廠風扇設定
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetDefaultFanSpeed(int iAdapterIndex);
        #endregion



        #region == ADL_CheckLEDFunction ==
        /// <summary>
        /// 檢查顯卡是否支援
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_CheckLEDFunction(int iAdapterIndex, out byte Data);
        #endregion

        // Lighting
        #region == ADL_SetIlluminationParm ==
        /// <summary>
        /// 設定燈效模式
        /// </summary>
        /// <param name="iAdapterIndex">卡號</param>
        /// <param name="cmd">燈效模式</param>
        /// <param name="ontime">亮燈時間</param>
        /// <param name="offtime">滅燈時間</param>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetIlluminationParm(int iAdapterIndex, int cmd, int led1, int led2, int ontime, int offtime, int chgtime, int darktime, int duty, Boolean One = false);
        #endregion

        #region == ADL_SetIlluminationParm_RGB ==
        // 燈效模式_呼吸/多彩/閃爍/顏色變換
        /// <summary>
        /// 設定燈效模式_呼吸/多彩/閃爍/顏色變換
        /// </summary>
        /// <param name="cmd">燈效模式</param>
        /// <param name="ontime">亮燈時間</param>
        /// <param name="offtime">滅燈時間</param>
        /// <param name="time">顏色切換時間</param>
        /// <param name="darktime">暗燈時間</param>
        /// <param name="bright">亮度</param>
        /// <param name="r">紅</param>
        /// <param name="g">綠</param>
        /// <param name="b">藍</param>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetIlluminationParm_RGB(int iAdapterIndex, int cmd, int led1, int led2, int ontime, int offtime, 
                int time, int darktime, int bright, int r, int g, int b, Boolean One = false);
        #endregion

        #region == ADL_SetIlluminationParm_Music ==

        /// <summary>
        /// 設定音樂燈效
        /// </summary>
        /// <param name="bright">亮度</param>
        /// <param name="r">紅</param>
        /// <param name="g">綠</param>
        /// <param name="b">藍</param>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_SetIlluminationParm_Music(int iAdapterIndex, int led, int bright, int r, int g, int b);
        #endregion

        

        #region == ADL_CheckLEDOneShotOver ==
        /// <summary>
        /// 確認燈效設定是否全部設定完成
        /// </summary>
        [DllImport(ADL_DLL_FileName, CharSet = CharSet.Unicode)]
        public static extern Boolean ADL_CheckLEDOneShotOver(int iAdapterIndex, Boolean wait);
        #endregion






    }
}
