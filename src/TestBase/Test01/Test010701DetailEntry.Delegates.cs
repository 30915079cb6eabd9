/*
 * Two parameterless void callback types; handlers get no data and must read state themselves.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
    public delegate void Test010701DetailEntryAvg();

    public delegate void Test010701EntryClr();
}
