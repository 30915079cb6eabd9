/*
 * Three setters passing a nullable decimal, plus parameterless callbacks for a second-list row and
 * a chart.
 */
namespace Entry.TestBase.Test05
{
    public delegate void Test050402DetailSetMortarDesignStrth(decimal? value);
    public delegate void Test050402DetailSetCmprStrth28(decimal? value);
    public delegate void Test050402DetailSetCement(decimal? value);
    public delegate void Test050402DetailSetDetailList2Row2();
    public delegate void Test050402DetailSetChart();
}
