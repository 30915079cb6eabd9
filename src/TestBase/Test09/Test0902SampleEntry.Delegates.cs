/*
 * String setter, mixture-type setter and refresh callback types for one sample entry.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test0902SampleEntrySetStr(string value);
    public delegate void Test0902SampleEntrySetTModel(Test090601MixtureNameAndGradationType value);
    public delegate void Test0902SampleEntryRefreshData();
}
