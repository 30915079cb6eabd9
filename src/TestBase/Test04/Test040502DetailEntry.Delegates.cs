/*
 * Callback type passing one message string to its handler.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test040502EntrySetMsg(string value);
}
