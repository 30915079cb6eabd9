/*
 * TestSetCtl here takes a nullable decimal, unlike the string versions in Test05 and Test08.
 */
namespace Entry.TestBase.Test14
{
    public delegate void TestSetCtl(decimal? strType);
}
