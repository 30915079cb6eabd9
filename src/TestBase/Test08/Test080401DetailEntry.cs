/*
 * Parameterless void callback type for showing an average message.
 */
namespace Entry.TestBase.Test08
{
    public delegate void Test080401EntryShowAvgMessage();
}
