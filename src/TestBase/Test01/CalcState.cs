/*
 * Selects whether calculation covers both cases or one, numbered 0 to 2.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
    public enum CalcState
    {
        Both=0,
        SingleC=1, 
        SingleS=2
    }
}
