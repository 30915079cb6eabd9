/*
 * Parameterless refresh and averaging callback types for one detail entry.
 */
namespace Entry.TestBase.Test07
{
    public delegate void Test070201EntryRefreshData();
    public delegate void Test070201EntryAutoAvg();
}
