/*
 * Equation, refresh, decimal colour-setting, string-setting and average-message callback types for
 * one detail entry.
 */
namespace Entry.TestBase.Test08
{
    public delegate void Test080201EntryAuotEquation();
    public delegate void Test080201EntryRefreshData();
    public delegate void Test080201EntrySetRColor(decimal value);
    public delegate void Test080201EntrySetStr(string value);
    public delegate void Test080201EntryShowAvgMessage();
}
