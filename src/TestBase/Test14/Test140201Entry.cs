/*
 * Holds the strength evaluation for a rebound-method test: the measuring-point detail rows and the
 * statistics derived from their Comp values. Setting GuarRatio announces the name "GuarRatio", and
 * OnValueChangedCals responds to that name by running AutoAccess. AutoAccess recomputes the
 * average, standard deviation, coefficient of variation and representative value from scratch.
 * SetGuarRatioType maps the guarantee-rate text to a GuarRatioType before it reaches the
 * representative-value calculation in TestCalculate. Each statistic setter raises its own change
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 回弹法检测强度
    /// </summary>
    [Serializable]
    public class Test140201Entry : BaseEntry
    {
        /// <summary>
        /// These strings must match the GuarRatio text exactly, with no spaces, or SetGuarRatioType
        /// falls back to None.
        /// </summary>
        private const string GUARD_RATIO_VALUE_90 = "90%";
        private const string GUARD_RATIO_VALUE_95 = "95%";
        private const string GUARD_RATIO_VALUE_99 = "99%";
        /// <summary>
        /// 保证率
        /// </summary>
        private string _guarratio;
        public string GuarRatio
        {
            get
            {
                return _guarratio;
            }
            set
            {
                _guarratio = value;
                OnPropertyChanged("GuarRatio");
            } 
        }
        /// <summary>
        /// 平均值
        /// </summary>
        private Decimal? _avgvalue;
        public Decimal? AvgValue
        {
            get
            {
                return _avgvalue;
            }
            set
            {
                _avgvalue = value;
                OnPropertyChanged("AvgValue");
            }
        }
        /// <summary>
        /// 标准偏差
        /// </summary>
        private Decimal? _s;
        public Decimal? S
        {
            get
            {
                return _s;
            }
            set
            {
                _s = value;
                OnPropertyChanged("S");
            }
        }
        /// <summary>
        /// 离散系数
        /// </summary>
        private Decimal? _cv;
        public Decimal? Cv
        {
            get
            {
                return _cv;
            }
            set
            {
                _cv = value;
                OnPropertyChanged("Cv");
            }
        }
        /// <summary>
        /// 代表值
        /// </summary>
        private Decimal? _reprvalue;
        public Decimal? ReprValue
        {
            get
            {
                return _reprvalue;
            }
            set
            {
                _reprvalue = value;
                OnPropertyChanged("ReprValue");
            }
        }

        /// <summary>
        /// Not initialized here; AutoAccess reads it directly, so a list must be assigned before
        /// GuarRatio changes or AutoAccess is called.
        /// </summary>
        private List<Test140201DetailEntry> detailList;
        /// <summary>
        /// 检验测点明细
        /// </summary>
        public List<Test140201DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }

        /// <summary>
        /// 值改变后的关联 数据格式过度为 字符型 数据格式 用于创建和添加数据
        /// </summary>
        /// <param name="propertyName">当前改变值的属性名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Only a guarantee-rate change triggers re-evaluation; AvgValue, S, Cv and ReprValue
            // are outputs, so changes to them do not.
            if (propertyName == "GuarRatio")
            {
                AutoAccess();
            }
        }

        /// <summary>
        /// 自动评定
        /// </summary>
        public void AutoAccess()
        {
            // Points without a Comp value are dropped, so the statistics cover measured points
            // only: Comp values 30.2, null and 31.0 give a two-item list.
            List<decimal> compreList = DetailList
                .Where(o => o.Comp.HasValue == true)
                .Select(o => o.Comp.Value)
                .ToList();
            // With no usable points, all four results are cleared rather than left over from an
            // earlier evaluation.
            if (compreList.Count == 0)
            {
                AvgValue = null;
                S = null;
                Cv = null;
                ReprValue = null;
            }
            else
            {
                /****保证数据精确度****/
                AvgValue = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(compreList)), 1);
                var testS = TestCalculate.AutoS(compreList);
                // S is kept only when both the raw deviation and the average exist, and it is
                // rounded to two decimals.
                S = testS == null || AvgValue == null ? null : DataConvert.RoundNumeric(testS.Value, 2);
                var testCv = TestCalculate.AutoCv(compreList);
                // Cv also depends on S being present, so a null S leaves Cv null as well.
                Cv = testCv == null || S == null ? null : DataConvert.RoundNumeric(testCv.Value, 2);
                // The sample count and guarantee-rate type are passed alongside the mean and
                // deviation; an unrecognised rate text maps to None.
                GuarRatioType guarRatioType = SetGuarRatioType();
                // AutoRepr receives the already rounded AvgValue and S, so the rounding above
                // feeds into the representative value.
                var testRepr = TestCalculate.AutoRepr(AvgValue, compreList.Count, guarRatioType, S);
                // A null result clears ReprValue; otherwise it is rounded to two decimals like S
                // and Cv.
                ReprValue = testRepr == null ? null : DataConvert.RoundNumeric(testRepr.Value, 2);
            }
        }
        /// <summary>
        /// 转换保证系数的枚举类型
        /// </summary>
        /// <returns></returns>
        public GuarRatioType SetGuarRatioType()
        {
            // The match is exact and case-sensitive, and a null GuarRatio also reaches the default
            // branch.
            switch (GuarRatio)
            {
                case GUARD_RATIO_VALUE_90:
                    return GuarRatioType.Ninety;
                case GUARD_RATIO_VALUE_95:
                    return GuarRatioType.NinetyFive;
                case GUARD_RATIO_VALUE_99:
                    return GuarRatioType.NinetyNine;
                default:
                    return GuarRatioType.None;
            }
        }
    }
}
