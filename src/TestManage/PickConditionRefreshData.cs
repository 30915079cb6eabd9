/*
 * Parameterless void callback type for refreshing pick-condition data; carries nothing.
 */
namespace Entry.TestManage
{
    public delegate void PickConditionRefreshData();
}
