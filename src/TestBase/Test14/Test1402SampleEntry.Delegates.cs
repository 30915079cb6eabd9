/*
 * Parameterless refresh and average-message callback types for one sample entry.
 */
namespace Entry.TestBase.Test14
{
    public delegate void Test1402SampleEntryRefreshData();
    public delegate void Test1402SampleEntryShowAvgMessage();
}
