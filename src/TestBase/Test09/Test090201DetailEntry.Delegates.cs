/*
 * AutoAvg here takes a string; AutoDate1 and the others take nothing.
 */
namespace Entry.TestBase.Test09
{
    public delegate void Test090201EntryRefreshData();
    public delegate void Test090201EntryAutoAvg(string pname);
    public delegate void Test090201EntryAutoDate1();
    public delegate void Test090201EntryShowAvgMessage();
}
