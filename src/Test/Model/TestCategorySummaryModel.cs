using System;

namespace Test.Model
{
    /// <summary>
    /// 试验类别（由调用方传入）
    /// </summary>
    [Serializable]
    public class TestCategorySummaryModel
    {
        /// <summary>
        /// 试验类别名称
        /// </summary>
        public string TestCategoryName { get; set; }

        /// <summary>
        /// 试验类别
        /// </summary>
        public string TestCategory { get; set; }
    }
}
