/*
 * Stores the group-level results of the tensile test under a group number. For each of five
 * measures (tensile strength, elongation rate, and the nominal forces at 2 %, 5 % and 10 %
 * elongation) it keeps an average, a standard deviation and a coefficient of variation. Nothing in
 * this class computes these values, and no setter raises OnPropertyChanged, so the values arrive
 * already worked out and a change raises no notification.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 拉伸性能 输入有效数字 结果
    /// </summary>
    [Serializable]
    public class Test130101DetailEntry2 : BaseEntry
    {
        public Test130101DetailEntry2() { }

        #region 字段

        /// <summary>
        /// 组号
        /// </summary>
        private int? _groupid;
        /// <summary>
        /// Group number; the per-specimen rows in Test130101DetailEntry carry a GroupID of the same
        /// type, int?, which stays null until assigned.
        /// </summary>
        public int? GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        /// <summary>
        /// 拉伸强力 平均值
        /// </summary>
        private decimal? _avgtensstrth;
        /// <summary>
        /// Null means no average has been set; 0 is a real value, so null, not zero, marks an
        /// absent result.
        /// </summary>
        public decimal? AvgTensStrth
        {
            get { return _avgtensstrth; }
            set { _avgtensstrth = value; }
        }

        /// <summary>
        /// 拉伸强力 标准偏差
        /// </summary>
        private decimal? _stensstrth;
        public decimal? STensStrth
        {
            get { return _stensstrth; }
            set { _stensstrth = value; }
        }

        /// <summary>
        /// 拉伸强力 变异系数
        /// </summary>
        private decimal? _cvtensstrth;
        /// <summary>
        /// A coefficient of variation is usually the standard deviation divided by the average;
        /// this class stores whatever it is given and does not check it against STensStrth and
        /// AvgTensStrth.
        /// </summary>
        public decimal? CvTensStrth
        {
            get { return _cvtensstrth; }
            set { _cvtensstrth = value; }
        }

        /// <summary>
        /// 伸长率 平均值
        /// </summary>
        private decimal? _avgelonrate;

        public decimal? AvgElonRate
        {
            get { return _avgelonrate; }
            set { _avgelonrate = value; }
        }

        /// <summary>
        /// 伸长率 标准偏差
        /// </summary>
        private decimal? _selonrate;
        public decimal? SElonRate
        {
            get { return _selonrate; }
            set { _selonrate = value; }
        }


        /// <summary>
        /// 伸长率 变异系数
        /// </summary>
        private decimal? _cvelonrate;

        public decimal? CvElonRate
        {
            get { return _cvelonrate; }
            set { _cvelonrate = value; }
        }

        /// <summary>
        /// 2%延伸率标称拉伸力 结果
        /// </summary>
        private decimal? _avgf2;

        /// <summary>
        /// The fields come in sets of three for each measure: Avg, S and Cv share a suffix, as
        /// AvgF2, SF2 and CvF2 do here.
        /// </summary>
        public decimal? AvgF2
        {
            get { return _avgf2; }
            set { _avgf2 = value; }
        }

        /// <summary>
        /// 标准偏差
        /// </summary>
        private decimal? _sf2;
        public decimal? SF2
        {
            get { return _sf2; }
            set { _sf2 = value; }
        }

        /// <summary>
        /// 变异系数
        /// </summary>
        private decimal? _cvf2;
        public decimal? CvF2
        {
            get { return _cvf2; }
            set { _cvf2 = value; }
        }

        /// <summary>
        /// 5%延伸率（kN）
        /// </summary>
        private decimal? _avgf5;
        public decimal? AvgF5
        {
            get { return _avgf5; }
            set { _avgf5 = value; }
        }

        /// <summary>
        /// 标准偏差
        /// </summary>
        private decimal? _sf5;
        public decimal? SF5
        {
            get { return _sf5; }
            set { _sf5 = value; }
        }

        /// <summary>
        /// 变异系数
        /// </summary>
        private decimal? _cvf5;

        public decimal? CvF5
        {
            get { return _cvf5; }
            set { _cvf5 = value; }
        }

        /// <summary>
        /// 10%延伸率（kN）
        /// </summary>
        private decimal? _avgf10;
        public decimal? AvgF10
        {
            get { return _avgf10; }
            set { _avgf10 = value; }
        }

        /// <summary>
        /// 标准偏差
        /// </summary>
        private decimal? _sf10;
        public decimal? SF10
        {
            get { return _sf10; }
            set { _sf10 = value; }
        }

        /// <summary>
        /// 变异系数
        /// </summary>
        private decimal? _cvf10;
        /// <summary>
        /// This is the last set; a new measure needs its own Avg, S and Cv properties written out
        /// the same way, since nothing here lists them.
        /// </summary>
        public decimal? CvF10
        {
            get { return _cvf10; }
            set { _cvf10 = value; }
        }

        #endregion
    }
}
