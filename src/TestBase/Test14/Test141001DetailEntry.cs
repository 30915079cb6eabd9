/*
 * Parameterless void callback type for refreshing one test's data.
 */
namespace Entry.TestBase.Test14
{
    public delegate void Test141001EntryRefreshData();
}
