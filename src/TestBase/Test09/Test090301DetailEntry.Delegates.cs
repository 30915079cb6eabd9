/*
 * Refresh, string-setting and average-message callback types for one detail entry.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090301EntryRefreshData();
    public delegate void Test090301EntrySetStr(string value);
    public delegate void Test090301EntryShowAvgMessage();
}
