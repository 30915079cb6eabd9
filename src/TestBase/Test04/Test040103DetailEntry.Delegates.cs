/*
 * Averaging, refresh, string-setting and average-message callback types for one detail entry.
 */
using Utlity;

namespace Entry.TestBase.Test04
{
    public delegate void Test040103EntryAutodAvg();
    public delegate void Test040103EntryRefreshData();
    public delegate void Test040103EntrySetStr(string value);
    public delegate void Test040103EntryShowAvgMessage();
}
