/*
 * Refresh and two setter callbacks, plus one handing its handler a function from two decimals to
 * one.
 */
using System;

using Utlity;

namespace Entry.TestBase.Test02
{
    public delegate void Test021101EntrySetMAfterAll();
    public delegate void Test021101EntrySetMBeforeAll();
    public delegate void Test021101EntryRefreshData();
    public delegate void Test021101EntrySetGrainCont(Func<decimal,decimal,decimal> GetGrainContAll);
}
