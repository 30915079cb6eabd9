/*
 * Parameterless void callback type for refreshing grading data; carries nothing.
 */
namespace Entry.TestBase
{
    public delegate void TestGradRefreshData();
}
