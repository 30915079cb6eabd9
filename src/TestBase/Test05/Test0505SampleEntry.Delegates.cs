/*
 * Callback passing a Test090601MixtureNameAndGradationType value from the Test09 namespace.
 */
using Entry.TestBase.Test09;

namespace Entry.TestBase.Test05
{
    public delegate void Test0505SampleEntrySetTModel(Test090601MixtureNameAndGradationType value);
}
