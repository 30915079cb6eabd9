/*
 * General setters for a string or nullable decimal; Test09 declares same-named types.
 */
namespace Entry.TestBase.Test07
{
    public delegate void TestSetStr(string value);
    public delegate void TestSetDec(decimal? value);
}
