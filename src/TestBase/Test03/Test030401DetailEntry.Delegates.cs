/*
 * Averaging, refresh and average-message callback types, all parameterless, for one entry.
 */
namespace Entry.TestBase.Test03
{
    public delegate void Test030401EntryAutoAvg();
    public delegate void Test030401EntryRefreshData();
    public delegate void Test030401EntryShowAvgMessage();
}
