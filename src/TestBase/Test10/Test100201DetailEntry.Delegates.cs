/*
 * Callback type passing a nullable decimal area value to its handler.
 */
namespace Entry.TestBase.Test10
{
    public delegate void Test100201DetailSetArea(decimal? value);
}
