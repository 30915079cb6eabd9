/*
 * Averaging, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090901EntryAutoAvg();
    public delegate void Test090901EntryRefreshData();
    public delegate void Test090901EntryShowAvgMessage();
}
