/*
 * Refresh, string-setting and average-message callback types for one detail entry.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test040104EntryRefreshData();
    public delegate void Test040104EntrySetStr(string value);
    public delegate void Test040104EntryShowAvgMessage();
}
