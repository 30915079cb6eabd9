/*
 * Callback types for four related tests. Each test has refresh and average-message callbacks, and
 * all but 020803 have a round-mode callback. Only 020801 and 020804 have string setters, and
 * 020802 and 020803 add a second average-message callback.
 */
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// The bool carries the new rounding mode to handlers.
    /// </summary>
    public delegate void Test020801EntryRoundModeChanged(bool RoundMode);
    public delegate void Test020801EntryRefreshData();
    public delegate void Test020801EntrySetStr(string value);
    public delegate void Test020801EntryShowAvgMessage();
    public delegate void Test020802EntryRoundModeChanged(bool RoundMode);
    public delegate void Test020802EntryRefreshData();
    public delegate void Test020802EntryShowAvgMessage();
    public delegate void Test020802EntryShowAvgMessage2();
    public delegate void Test020803EntryRefreshData();
    public delegate void Test020803EntryShowAvgMessage();
    public delegate void Test020803EntryShowAvgMessage2();
    public delegate void Test020804EntryRoundModeChanged(bool RoundMode);
    public delegate void Test020804EntryRefreshData();
    public delegate void Test020804EntrySetStr(string value);
    public delegate void Test020804EntryShowAvgMessage();
}
