/*
 * Parameterless refresh and average-message callback types for one detail entry.
 */
namespace Entry.TestBase.Test07
{
    public delegate void Test070601EntryRefreshData();
    public delegate void Test070601EntryShowAvgMessage();
}
