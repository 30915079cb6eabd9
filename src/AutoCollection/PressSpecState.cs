/*
 * States of a specimen's automatic press collection, numbered 0 to 4 in declaration order, each
 * labelled by a Description attribute.
 */
using System.ComponentModel;

namespace Entry.AutoCollection
{
    public enum PressSpecState
    {
        [Description("")]
        PSS_Wait,
        [Description("采集中")]
        PSS_Colling,
        [Description("已完成")]
        PSS_Success,
        [Description("停止")]
        PSS_Stop,
        [Description("过压")]
        PSS_Error
    }
}
