/*
 * Stores the summary results for one group of a wide-strip tensile test. For each of tensile
 * strength, elongation rate, and the strengths at 2 %, 5 % and 10 % elongation, it keeps an
 * average, a standard deviation and a coefficient of variation. Unlike the detail-row class, it
 * has only plain properties, so assigning a value raises no change notification and triggers no
 * recalculation. Nothing in this class computes these values; each stays null until a caller
 * assigns it.
 */
using System;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 沿宽条带法统计后实体类
    /// </summary>
    [Serializable]
    public class Test140403DetailEntry2 : BaseEntry
    {
        // Fields...
        private int? _groupid;
        /// <summary>
        /// The fields come in one triple per measure (average, standard deviation, coefficient of
        /// variation); the property comments give the first two in KN/m or % and the coefficient in
        /// %.
        /// </summary>
        private decimal? _avgtensstrth;
        private decimal? _stensstrth;
        private decimal? _cvtensstrth;
        /// <summary>
        /// The elongation statistics are percentages, matching the % unit of ElonRate on the detail
        /// rows.
        /// </summary>
        private decimal? _avgelonrate;
        private decimal? _selonrate;
        private decimal? _cvelonrate;
        /// <summary>
        /// By name, the F2, F5 and F10 triples correspond to PF2, PF5 and PF10 on
        /// Test140403DetailEntry, which are computed there as load times C.
        /// </summary>
        private decimal? _avgf2;
        private decimal? _sf2;
        private decimal? _cvf2;
        private decimal? _avgf5;
        private decimal? _sf5;
        private decimal? _cvf5;
        private decimal? _avgf10;
        private decimal? _sf10;
        private decimal? _cvf10;

        /// <summary>
        /// 组号
        /// </summary>
        public int? GroupID
        {
            // Nullable, so a summary can exist before any group number is assigned.
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }
        /// <summary>
        /// 抗拉强度的平均值/KN/m
        /// </summary>
        public decimal? AvgTensStrth
        {
            get
            {
                return _avgtensstrth;
            }
            set
            {
                _avgtensstrth = value;
            }
        }
        /// <summary>
        /// 抗拉强度的标准偏差/KN/m
        /// </summary>
        public decimal? STensStrth
        {
            get
            {
                return _stensstrth;
            }
            set
            {
                _stensstrth = value;
            }
        }
        /// <summary>
        /// 抗拉强度的偏差系数/%
        /// </summary>
        public decimal? CvTensStrth
        {
            get
            {
                return _cvtensstrth;
            }
            set
            {
                _cvtensstrth = value;
            }
        }
        /// <summary>
        /// 最大负荷下伸长率的平均值/%
        /// </summary>
        public decimal? AvgElonRate
        {
            get
            {
                return _avgelonrate;
            }
            set
            {
                _avgelonrate = value;
            }
        }
        /// <summary>
        /// 最大负荷下伸长率的标准偏差/%
        /// </summary>
        public decimal? SElonRate
        {
            get
            {
                return _selonrate;
            }
            set
            {
                _selonrate = value;
            }
        }
        /// <summary>
        /// 最大负荷下伸长率的偏差系数/%
        /// </summary>
        public decimal? CvElonRate
        {
            get
            {
                return _cvelonrate;
            }
            set
            {
                _cvelonrate = value;
            }
        }
        /// <summary>
        /// 伸长2%时的绝对强力均值/KN/m
        /// </summary>
        public decimal? AvgF2
        {
            get
            {
                return _avgf2;
            }
            set
            {
                _avgf2 = value;
            }
        }
        /// <summary>
        /// 伸长2%时的绝对强力标准偏差/KN/m
        /// </summary>
        public decimal? SF2
        {
            get
            {
                return _sf2;
            }
            set
            {
                _sf2 = value;
            }
        }
        /// <summary>
        /// 伸长2%时的绝对强力偏差系数/%
        /// </summary>
        public decimal? CvF2
        {
            get
            {
                return _cvf2;
            }
            set
            {
                _cvf2 = value;
            }
        }
        /// <summary>
        /// 伸长5%时的绝对强力均值/KN/m
        /// </summary>
        public decimal? AvgF5
        {
            get
            {
                return _avgf5;
            }
            set
            {
                _avgf5 = value;
            }
        }
        /// <summary>
        /// 伸长5%时的绝对强力标准偏差/KN/m
        /// </summary>
        public decimal? SF5
        {
            get
            {
                return _sf5;
            }
            set
            {
                _sf5 = value;
            }
        }
        /// <summary>
        /// 伸长5%时的绝对强力偏差系数/%
        /// </summary>
        public decimal? CvF5
        {
            get
            {
                return _cvf5;
            }
            set
            {
                _cvf5 = value;
            }
        }
        /// <summary>
        /// 伸长10%时的绝对强力均值/KN/m
        /// </summary>
        public decimal? AvgF10
        {
            get
            {
                return _avgf10;
            }
            set
            {
                _avgf10 = value;
            }
        }
        /// <summary>
        /// 伸长10%时的绝对强力标准偏差/KN/m
        /// </summary>
        public decimal? SF10
        {
            get
            {
                return _sf10;
            }
            set
            {
                _sf10 = value;
            }
        }
        /// <summary>
        /// 伸长10%时的绝对强力偏差系数/%
        /// </summary>
        public decimal? CvF10
        {
            get
            {
                return _cvf10;
            }
            set
            {
                _cvf10 = value;
            }
        }
    }
}
