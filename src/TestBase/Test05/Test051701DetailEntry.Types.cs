/*
 * A two-member PoORPg choice with Po as 0, plus refresh, message and SetSpecSize callbacks.
 */
namespace Entry.TestBase.Test05
{
    public enum PoORPg
    {
        Po,
        Pg
    }

    public delegate void Test051701EntryRefreshData();
    public delegate void Test051701EntryShowMessage(string value);

    public delegate void SetSpecSize(string rockProp);
}
