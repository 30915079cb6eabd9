/*
 * Averaging callbacks receive a Test051801DetailEntry; TestSetCtl here takes a string, like
 * Test08's separate TestSetCtl.
 */
namespace Entry.TestBase.Test05
{
    public delegate void Test051801DetailEntryAvgCmprStrth(Test051801DetailEntry detail);
    public delegate void Test051801DetailEntryAvgFoldStrth(Test051801DetailEntry detail);

    public delegate void Test051801SetDirectFold(bool value);

    public delegate void TestSetCtl(string strSize);
}
