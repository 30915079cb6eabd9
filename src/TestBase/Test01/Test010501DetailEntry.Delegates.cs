/*
 * Three tests each get a parameterless refresh callback and a setter passing one string.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
    public delegate void Test010501EntryRefreshData();
    public delegate void Test010501EntrySetStr(string value);

    public delegate void Test010502EntryRefreshData();
    public delegate void Test010502EntrySetStr(string value);

    public delegate void Test010503EntryRefreshData();
    public delegate void Test010503EntrySetStr(string value);
}
