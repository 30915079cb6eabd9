/*
 * Why a test ended: 1 finished successfully, 2 stopped; 0 names no member.
 */
namespace Entry.AutoCollection
{
    public enum TestStopType
    {
        TST_FinishSuccess=1,
        TST_Stop=2

    }
}
