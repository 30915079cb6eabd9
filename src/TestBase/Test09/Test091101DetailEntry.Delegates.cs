/*
 * Averaging, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test091101EntryAutoAvg();
    public delegate void Test091101EntryRefreshData();
    public delegate void Test091101EntryShowAvgMessage();
}
