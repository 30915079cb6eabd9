/*
 * Averaging, refresh and average-message callback types, all parameterless.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test091001EntryAutoAvg();
    public delegate void Test091001EntryRefreshData();
    public delegate void Test091001EntryShowAvgMessage();
}
