/*
 * Averaging, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090103EntryAutoAvg();
    public delegate void Test090103EntryRefreshData();
    public delegate void Test090103EntryShowAvgMessage();
}
