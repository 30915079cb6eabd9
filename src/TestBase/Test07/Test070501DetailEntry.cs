/*
 * AutoAvg here receives a string, unlike the parameterless averaging callbacks elsewhere.
 */
namespace Entry.TestBase.Test07
{
    public delegate void Test070501EntryRefreshData();
    public delegate void Test070501EntrySetStr(string value);
    public delegate void Test070501EntryShowAvgMessage();
    public delegate void Test070501EntryAutoAvg(string pname);
}
