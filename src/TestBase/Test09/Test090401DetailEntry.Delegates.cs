/*
 * Averaging, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090401EntryAutoAvg();
    public delegate void Test090401EntryRefreshData();
    public delegate void Test090401EntryShowAvgMessage();
}
