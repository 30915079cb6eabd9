/*
 * Two column-average callbacks taking an int index, plus a string setter.
 */
namespace Entry.TestBase.Test04
{
    public delegate void Test040601EntryColAvg(int i);
    public delegate void Test040601EntryColAvg1(int i);
    public delegate void Test040601EntrySetStr(string value);
}
