/*
 * Callback type passing one message string to its handler.
 */
namespace Entry.TestBase.Test05
{
    public delegate void Test050503EntrySetMsg(string value);
}
