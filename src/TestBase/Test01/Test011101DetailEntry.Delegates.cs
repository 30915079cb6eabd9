/*
 * A parameterless refresh callback and a callback carrying one string.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
    public delegate void Test011101EntryRefreshData();
    public delegate void Test011101EntrySetStr(string value);
}
