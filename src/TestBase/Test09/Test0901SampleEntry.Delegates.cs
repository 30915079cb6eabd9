/*
 * Callback passing a Test090601MixtureNameAndGradationType value to its handler.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test0901SampleEntrySetTModel(Test090601MixtureNameAndGradationType value);
}
