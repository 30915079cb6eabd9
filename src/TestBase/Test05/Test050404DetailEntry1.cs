/*
 * Serializable grading detail row that adds nothing to TestGradDetailEntry_1 and inherits all its
 * state and behavior through the base constructor.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 路面材料 5-4-4 细集料筛分试验 试验数据 
    /// </summary>
    [Serializable]
    public class Test050404DetailEntry1 : TestGradDetailEntry_1
    {
        #region 构造
        public Test050404DetailEntry1()
            : base()
        {
        }
        #endregion
    }
}
