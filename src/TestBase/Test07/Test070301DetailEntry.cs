/*
 * Refresh and message callbacks plus setters passing a nullable int, a bool or a string.
 */
namespace Entry.TestBase.Test07
{
    public delegate void Test070301EntryRefreshData();
    public delegate void Test070301EntrySetIntN(int? value);
    public delegate void Test070301EntrySetPoints(bool value);
    public delegate void Test070301EntrySetStr(string value);
    public delegate void Test070301EntryShowAvgMessage();
}
