using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// Parameterless void callback type for refreshing one test's data.
    /// </summary>
    public delegate void Test020901EntryRefreshData();
}
