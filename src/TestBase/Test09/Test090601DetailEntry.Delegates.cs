/*
 * Refresh, average-message and residue callbacks, plus one passing a bool for the table's
 * read-only state.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090601EntryRefreshData();
    public delegate void Test090601EntryShowAvgMessage();
    public delegate void Test090601EntryAutoAccPctSieveResi();
    public delegate void Test090601EntrySetTableReadOnly(bool value);
}
