using System;

namespace Test.Model
{
    /// <summary>
    /// 混合料、级配类型、设计空隙率与 VMA、VFA 技术要求对照（由调用方传入）
    /// </summary>
    [Serializable]
    public class VMAAndParamMapModel
    {
        /// <summary>
        /// 混合料名称
        /// </summary>
        public string MixtureName { get; set; }

        /// <summary>
        /// 级配类型
        /// </summary>
        public string GradationType { get; set; }

        /// <summary>
        /// 设计空隙率
        /// </summary>
        public decimal? DesignVv { get; set; }

        /// <summary>
        /// 矿料间隙率最小值
        /// </summary>
        public decimal? VMA { get; set; }

        /// <summary>
        /// 沥青饱和度下限
        /// </summary>
        public decimal? VFA1 { get; set; }

        /// <summary>
        /// 沥青饱和度上限
        /// </summary>
        public decimal? VFA2 { get; set; }
    }
}
