/*
 * Callback types for one detail entry; both averaging callbacks receive a Test040101DetailEntry5,
 * and SetDirectFold passes a bool.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test040101EntryRefreshData();
    public delegate void Test040101EntrySetStr(string value);
    public delegate void Test040101EntryShowAvgMessage();
    public delegate void Test040101DetailEntryAvgCmprStrth(Test040101DetailEntry5 detail);
    public delegate void Test040101DetailEntryAvgFoldStrth(Test040101DetailEntry5 detail);
    public delegate void Test040101SetDirectFold(bool value);
}
