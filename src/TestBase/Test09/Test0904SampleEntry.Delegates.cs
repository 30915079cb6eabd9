/*
 * Parameterless void callback type for refreshing one sample's data.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test0904SampleEntryRefreshData();
}
