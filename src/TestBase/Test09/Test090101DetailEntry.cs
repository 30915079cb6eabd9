/*
 * Refresh, average-message and averaging callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090101EntryRefreshData();
    public delegate void Test090101EntryShowAvgMessage();
    public delegate void Test090101EntryAutoAvg();
}
