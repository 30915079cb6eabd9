/*
 * Internal function type combining five decimals into one decimal result.
 */
namespace Entry.TestBase.Test05
{
    internal delegate decimal MyFunc6(decimal v1, decimal v2, decimal v3, decimal v4, decimal v5);
}
