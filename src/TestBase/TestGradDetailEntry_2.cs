using System;

namespace Entry.TestBase
{
    /// <summary>
    /// 级配合成 表2：各集料的用量比例和各筛孔通过百分率
    /// AccSieveResi{N} 由 TestGradationBase 按筛孔序号 + 1 反射读取
    /// </summary>
    [Serializable]
    public class TestGradDetailEntry_2 : BaseEntry
    {
        /// <summary>
        /// 集料用量比例
        /// </summary>
        public decimal? PctMtrl { get; set; }

        public decimal? AccSieveResi1 { get; set; }
        public decimal? AccSieveResi2 { get; set; }
        public decimal? AccSieveResi3 { get; set; }
        public decimal? AccSieveResi4 { get; set; }
        public decimal? AccSieveResi5 { get; set; }
        public decimal? AccSieveResi6 { get; set; }
        public decimal? AccSieveResi7 { get; set; }
        public decimal? AccSieveResi8 { get; set; }
        public decimal? AccSieveResi9 { get; set; }
        public decimal? AccSieveResi10 { get; set; }
        public decimal? AccSieveResi11 { get; set; }
        public decimal? AccSieveResi12 { get; set; }
        public decimal? AccSieveResi13 { get; set; }
        public decimal? AccSieveResi14 { get; set; }
        public decimal? AccSieveResi15 { get; set; }
        public decimal? AccSieveResi16 { get; set; }
    }
}
