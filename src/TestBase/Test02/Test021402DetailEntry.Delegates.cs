/*
 * String setter, refresh and average-message callback types for one detail entry.
 */
using Utlity;

namespace Entry.TestBase.Test02
{
    public delegate void Test021402EntrySetStr(string value);
    public delegate void Test021402EntryRefreshData();
    public delegate void Test021402EntryShowAvgMessage();

}
