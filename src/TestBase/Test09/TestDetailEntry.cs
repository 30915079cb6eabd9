/*
 * Same-named counterparts of the Test07 string and nullable-decimal setter types.
 */
namespace Entry.TestBase.Test09
{
    public delegate void TestSetStr(string value);
    public delegate void TestSetDec(decimal? value);
}
