/*
 * Assessment, chart, nullable-decimal and string setter, and average-message callback types for
 * one detail entry.
 */
namespace Entry.TestBase.Test07
{
    public delegate void Test070701EntryAutoAssess();
    public delegate void Test070701EntrySetChart();
    public delegate void Test070701EntrySetDec(decimal? value);
    public delegate void Test070701EntrySetStr(string value);
    public delegate void Test070701EntryShowAvgMessage();
}
