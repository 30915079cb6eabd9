/*
 * Serializable entry type that adds nothing to TestGradationBase.
 */
using System;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070702Entry:TestGradationBase
    {
        public Test070702Entry()
            : base()
        {
        }
    }
}
