/*
 * The same five callback types as Test080201, declared separately for this test.
 */
namespace Entry.TestBase.Test08
{
    public delegate void Test081601EntryAuotEquation();
    public delegate void Test081601EntryRefreshData();
    public delegate void Test081601EntrySetRColor(decimal value);
    public delegate void Test081601EntrySetStr(string value);
    public delegate void Test081601EntryShowAvgMessage();
}
