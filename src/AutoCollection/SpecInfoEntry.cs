/*
 * Declares a parameterless void callback type for refresh notifications.
 */
using Utlity;

namespace Entry.AutoCollection
{
    public delegate void SpecInfoEntryRefreshData();
}
