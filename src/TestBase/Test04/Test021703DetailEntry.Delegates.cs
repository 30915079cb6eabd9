/*
 * The first callback passes a decimal and an int; the rest pass one string or nothing.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test021703DetailEntryGetPctAccSieveResi(decimal ss,int gno);
    public delegate void Test021703EntryRefreshData();
    public delegate void Test021703EntrySetColor();
    public delegate void Test021703EntrySetStr(string value);
    public delegate void Test021703EntryShowAvgMessage();
}
