/*
 * Averaging, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090502EntryAutoAvg();
    public delegate void Test090502EntryRefreshData();
    public delegate void Test090502EntryShowAvgMessage();
}
