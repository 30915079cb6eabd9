/*
 * Callback passing a Test090601MixtureNameAndGradationType value from the Test09 namespace.
 */
using Entry.TestBase.Test09;

namespace Entry.TestBase.Test07
{
    public delegate void Test0706SampleEntrySetTModel(Test090601MixtureNameAndGradationType value);
}
