/*
 * Loading-speed class for a compression test over five consecutive seconds; -1 means unknown.
 */
namespace Entry.AutoCollection
{
    public enum LoadRateState
    {
        LRS_Unknow = -1,//未知状态
        LRS_Normal = 0,//在连续的5秒内抗压速度是正常的
        LRS_Fast = 1,//在连续的5秒内抗压速度是快速
        LRS_Slow = 2//在连续的5秒内抗压速度是偏慢的
    }
}
