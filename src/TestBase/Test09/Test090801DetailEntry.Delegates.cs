/*
 * Averaging, date, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090801EntryAutoAvg();
    public delegate void Test090801EntryAutoDate1();
    public delegate void Test090801EntryRefreshData();
    public delegate void Test090801EntryShowAvgMessage();
}
