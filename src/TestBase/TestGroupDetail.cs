/*
 * Empty base class over BaseEntry for group test detail rows, such as Test100201DetailEntry.
 */
using System;


namespace Entry.TestBase
{
    [Serializable]
    public class TestGroupDetail:BaseEntry
    {
        public TestGroupDetail()
        {
        }
    }
}
