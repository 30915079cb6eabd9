/*
 * Average-message callback type that carries the message as a string.
 */
namespace Entry.TestBase.Test14
{
    public delegate void Test141201EntryShowAvgMessage(string value);
}
