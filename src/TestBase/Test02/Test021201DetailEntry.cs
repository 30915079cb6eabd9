/*
 * Averaging, method-change and refresh callbacks, plus one passing a decimal average.
 */
using Utlity;

namespace Entry.TestBase.Test02
{
    public delegate void Test021201EntryAutoAvgAngularity();
    public delegate void Test021201EntryTestMethodChanged();
    public delegate void Test021201EntrySetAvgAngularity(decimal value);
    public delegate void Test021201EntryRefreshData();
}
