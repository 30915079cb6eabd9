/*
 * Parameterless void callback type for updating a total loss rate.
 */
using Utlity;

namespace Entry.TestBase.Test02
{
    public delegate void Test010901EntrySetTotalLossRate();
}
