/*
 * A string message callback and a string-taking TestSetCtl.
 */
namespace Entry.TestBase.Test08
{
    public delegate void Test081801EntryShowAvgMessage(string value);
    public delegate void TestSetCtl(string strType);
}
