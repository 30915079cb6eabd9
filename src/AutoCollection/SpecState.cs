/*
 * Collection progress of a specimen: not collected, collecting, incomplete or complete, each with
 * a Description label for display.
 */
using System.ComponentModel;
using Utlity;

namespace Entry.AutoCollection
{
    public enum SpecState
    {
        [Description("未采集")]
        NotColl,
        [Description("采集中")]
        Colling,
        [Description("未完成")]
        NotComplete,
        [Description("已完成")]
        Complete
    }
}
