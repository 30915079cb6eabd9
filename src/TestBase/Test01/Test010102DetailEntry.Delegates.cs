/*
 * Callback type reporting which property of a detail entry changed, by name.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
    public delegate void Test010102EntryValueChanged(Test010102DetailEntry myEntry, string PropertyName);
}
