/*
 * Generic base for detail entries whose type parameter is the derived type itself. CheckNull
 * returns true unless a subclass overrides it.
 */
using System;
using Utlity;
using Test.Model;

namespace Entry.TestBase
{
    /// <summary>
    /// 
    /// 试验单的项实体
    /// </summary>
    [Serializable]
    public class TestDetailGroupBase<T>:BaseEntry
        where T: TestDetailGroupBase<T>,new()
    {
        public TestDetailGroupBase() { }

        public virtual Boolean CheckNull() { return true; }

    }
}
