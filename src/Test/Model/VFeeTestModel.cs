using System;

namespace Test.Model
{
    /// <summary>
    /// 试验收费记录（由调用方传入）
    /// </summary>
    [Serializable]
    public class VFeeTestModel
    {
        /// <summary>
        /// 试验状态，FeeCommonKey.FEE_STATUS 的下标
        /// </summary>
        public int? TestState { get; set; }

        /// <summary>
        /// 应收费用
        /// </summary>
        public decimal? TestFee { get; set; }

        /// <summary>
        /// 实收费用
        /// </summary>
        public decimal? PracticalFee { get; set; }
    }
}
