/*
 * A parameterless refresh callback and a message callback carrying one string.
 */
namespace Entry.TestBase.Test08
{
    public delegate void Test080101EntryRefreshData();
    public delegate void Test080101EntryShowMessage(string value);
}
