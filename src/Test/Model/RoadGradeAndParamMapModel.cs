using System;

namespace Test.Model
{
    /// <summary>
    /// 公路等级、气候、交通与马歇尔技术要求对照（由调用方传入）
    /// </summary>
    [Serializable]
    public class RoadGradeAndParamMapModel
    {
        /// <summary>
        /// 公路等级
        /// </summary>
        public string RoadGrade { get; set; }

        /// <summary>
        /// 气候条件
        /// </summary>
        public string Climate { get; set; }

        /// <summary>
        /// 交通量
        /// </summary>
        public string Traffic { get; set; }

        /// <summary>
        /// 空隙率下限
        /// </summary>
        public decimal? Vv1 { get; set; }

        /// <summary>
        /// 空隙率上限
        /// </summary>
        public decimal? Vv2 { get; set; }

        /// <summary>
        /// 流值下限
        /// </summary>
        public decimal? Flow1 { get; set; }

        /// <summary>
        /// 流值上限
        /// </summary>
        public decimal? Flow2 { get; set; }

        /// <summary>
        /// 稳定度最小值
        /// </summary>
        public decimal? Stab { get; set; }
    }
}
