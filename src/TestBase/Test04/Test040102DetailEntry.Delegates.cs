/*
 * Averaging callbacks receive a Test040102DetailEntry instance; SetDirectFold passes one bool to
 * its handler.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test040102DetailEntryAvgCmprStrth(Test040102DetailEntry detail);
    public delegate void Test040102DetailEntryAvgFoldStrth(Test040102DetailEntry detail);
    public delegate void Test040102EntryShowAvgMessage();
    public delegate void Test040102SetDirectFold(bool value);
}
