/*
 * Three parameterless void callback types a detail entry can raise.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
    public delegate void Test010203EntryClearPic();
    public delegate void Test010203EntryShrinkRate();
    public delegate void Test010203EntryRefreshData();
}
