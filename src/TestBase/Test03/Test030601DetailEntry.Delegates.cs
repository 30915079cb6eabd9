/*
 * Two parameterless callback types for setting averaged water absorption rates.
 */
namespace Entry.TestBase.Test03
{
    public delegate void Test030601SetAvgSatuWaterAbsoRate();
    public delegate void Test030601SetAvgWaterAbsoRate();
}
