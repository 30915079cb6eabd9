/*
 * AutoAvg takes an int parameter; SetLocation is parameterless and carries no data.
 */
namespace Entry.TestBase.Test03
{
    public delegate void Test030501EntryAutoAvg(int iType);
    public delegate void Test030501EntrySetLocation();
}
