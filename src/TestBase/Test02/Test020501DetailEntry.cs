/*
 * Five callback types for one entry; only SetStr carries data, a single message string.
 */
using Utlity;

namespace Entry.TestBase.Test02
{
    public delegate void Test020501EntryAutoAvg();
    public delegate void Test020501EntryRefreshData();
    public delegate void Test020501EntrySetStr(string msg);
    public delegate void Test020501EntrySetEnabled();
    public delegate void Test020501EntryShowAvgMessage();
}
