/*
 * Callback type passing one string value to its handler.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test040701EntrySetStr(string value);
}
