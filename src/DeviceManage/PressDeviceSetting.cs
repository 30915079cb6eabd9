/*
 * Enums for a press's connection mode, slow-load collection frequency and displacement option,
 * plus a parameterless refresh callback.
 */
using Utlity;

namespace Entry.DeviceManage
{
    /// <summary>
    /// 连接方式
    /// </summary>
    public enum Access_Mode
    {
        COM_NON_PLC,
        COM_PLC
    }


    /// <summary>
    /// 缓慢加载采集频率类型。
    /// </summary>
    public enum Collection_Frequency
    {
        /// <summary>
        /// Member values equal the frequencies themselves.
        /// </summary>
        COLLECTION_FREQUENCY_60 = 60,
        COLLECTION_FREQUENCY_100=100
    }

    public enum Get_DisplacementData
    {
        NO_GET_DPMT,
         GET_DPMT,
    }
    public delegate void EntryRefreshData();
}
