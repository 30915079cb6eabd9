/*
 * Refresh, averaging and average-message callback types, all parameterless, for one entry.
 */
namespace Entry.TestBase.Test03
{
    public delegate void Test030201EntryRefreshData();
    public delegate void Test030201EntryAutoAvg();
    public delegate void Test030201EntryShowAvgMessage();
}
