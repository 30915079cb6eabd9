/*
 * Parameterless void callback type for refreshing one sample's data.
 */
namespace Entry.TestBase.Test07
{
    public delegate void Test0703SampleEntryRefreshData();
}
