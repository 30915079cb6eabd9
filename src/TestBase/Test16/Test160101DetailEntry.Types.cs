/*
 * DataColor's None is 0, so a default value means no colour; plus a refresh callback.
 */
namespace Entry.TestBase.Test16
{
    public enum DataColor
    {
        None=0,
        Green=1,
        Pink=2
    }

    public delegate void Test160101EntryRefreshData();
}
