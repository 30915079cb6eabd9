/*
 * Holds one row of a concrete drying-shrinkage and wetting-swelling test with three specimens,
 * each given an initial and a later mass. Each value sits in a private field exposed twice: plain
 * properties only store it, while P-prefixed ones store it and call OnValueChangedCals with their
 * own name. That method turns each mass pair into a per-specimen result. Any change to those
 * results reruns a group average that keeps only results within 15% of their mean, and the SetMsg
 * callback reports when too few remain. Setting P properties inside the method re-enters it, so a
 * mass edit flows through to the average.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 混凝土干缩、湿胀实验
    /// </summary>
    [Serializable]
    public class Test051301DetailEntry : BaseEntry
    {
        /// <summary>
        /// Shown through SetMsg when one or no result lies within 15% of the mean, at which point
        /// the average is cleared.
        /// </summary>
        private const string WAVGMESSAGE = "试验结果中至少有两个结果超过平均值的15%，请重新试验！";

        #region  成员变量
        /// <summary>
        /// Callback for user messages, excluded from serialization. Each call site checks it for
        /// null before invoking it.
        /// </summary>
        [NonSerialized]
        public Action<string> SetMsg;


        /// <summary>
        /// Each field backs both a plain and a P-prefixed property. Nullable types let an empty
        /// entry be told apart from zero.
        /// </summary>
        private int? _specgroupid;
        private decimal? _minit1;
        private decimal? _mafter1;
        private decimal? _abrasion1;
        private decimal? _minit2;
        private decimal? _mafter2;
        private decimal? _abrasion2;
        private decimal? _minit3;
        private decimal? _mafter3;
        private decimal? _abrasion3;
        private decimal? _avgabrasion;
        #endregion



        #region 字段的定义

        /// <summary>
        /// 试块组ID
        /// </summary>
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }
        /// <summary>
        /// 初始质量1
        /// </summary>
        public decimal? mInit1
        {
            get { return _minit1; }
            set { _minit1 = value; }
        }
        /// <summary>
        /// 后置质量1
        /// </summary>
        public decimal? mAfter1
        {
            get { return _mafter1; }
            set { _mafter1 = value; }
        }
        /// <summary>
        /// 混凝土干缩
        /// </summary>
        public decimal? Abrasion1
        {
            get { return _abrasion1; }
            // The plain setter stores the result without rerunning the group average.
            set { _abrasion1 = value; }
        }
        /// <summary>
        /// 初始质量2
        /// </summary>
        public decimal? mInit2
        {
            get { return _minit2; }
            set { _minit2 = value; }
        }
        /// <summary>
        /// 后置质量2
        /// </summary>
        public decimal? mAfter2
        {
            get { return _mafter2; }
            set { _mafter2 = value; }
        }
        /// <summary>
        /// 混凝土干缩
        /// </summary>
        public decimal? Abrasion2
        {
            get { return _abrasion2; }
            set { _abrasion2 = value; }
        }
        /// <summary>
        /// 初始质量3
        /// </summary>
        public decimal? mInit3
        {
            get { return _minit3; }
            set { _minit3 = value; }
        }
        /// <summary>
        /// 后置质量3
        /// </summary>
        public decimal? mAfter3
        {
            get { return _mafter3; }
            set { _mafter3 = value; }
        }
        /// <summary>
        /// 混凝土干缩
        /// </summary>
        public decimal? Abrasion3
        {
            get { return _abrasion3; }
            set { _abrasion3 = value; }
        }
        /// <summary>
        /// 混凝土干缩平均值
        /// </summary>
        public decimal? AvgAbrasion
        {
            get { return _avgabrasion; }
            set { _avgabrasion = value; }
        }
        #endregion

        #region 属性的定义
        /// <summary>
        /// 试块组ID - 属性
        /// </summary>
        public int? PSpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                //属性变更计算
                OnValueChangedCals("PSpecGroupID");
            }
        }
        /// <summary>
        /// 初始质量1 - 属性
        /// </summary>
        public decimal? PmInit1
        {
            get { return _minit1; }
            set
            {
                // Storing a mass through this setter recomputes Abrasion1 in OnValueChangedCals.
                _minit1 = value;
                //属性变更计算
                OnValueChangedCals("PmInit1");
            }
        }
        /// <summary>
        /// 后置质量1 - 属性
        /// </summary>
        public decimal? PmAfter1
        {
            get { return _mafter1; }
            set
            {
                _mafter1 = value;
                //属性变更计算
                OnValueChangedCals("PmAfter1");
            }
        }
        /// <summary>
        /// 混凝土干缩
        /// </summary>
        public decimal? PAbrasion1
        {
            get { return _abrasion1; }
            set
            {
                // Setting a result here, by hand or from the mass calculation, reruns the
                // three-value average.
                _abrasion1 = value;
                //属性变更计算
                OnValueChangedCals("PAbrasion1");
            }
        }
        /// <summary>
        /// 初始质量2 - 属性
        /// </summary>
        public decimal? PmInit2
        {
            get { return _minit2; }
            set
            {
                _minit2 = value;
                //属性变更计算
                OnValueChangedCals("PmInit2");
            }
        }
        /// <summary>
        /// 后置质量2 - 属性
        /// </summary>
        public decimal? PmAfter2
        {
            get { return _mafter2; }
            set
            {
                _mafter2 = value;
                //属性变更计算
                OnValueChangedCals("PmAfter2");
            }
        }
        /// <summary>
        /// 混凝土干缩
        /// </summary>
        public decimal? PAbrasion2
        {
            get { return _abrasion2; }
            set
            {
                _abrasion2 = value;
                //属性变更计算
                OnValueChangedCals("PAbrasion2");
            }
        }
        /// <summary>
        /// 初始质量3 - 属性
        /// </summary>
        public decimal? PmInit3
        {
            get { return _minit3; }
            set
            {
                _minit3 = value;
                //属性变更计算
                OnValueChangedCals("PmInit3");
            }
        }
        /// <summary>
        /// 后置质量3 - 属性
        /// </summary>
        public decimal? PmAfter3
        {
            get { return _mafter3; }
            set
            {
                _mafter3 = value;
                //属性变更计算
                OnValueChangedCals("PmAfter3");
            }
        }
        /// <summary>
        /// 混凝土干缩
        /// </summary>
        public decimal? PAbrasion3
        {
            get { return _abrasion3; }
            set
            {
                _abrasion3 = value;
                //属性变更计算
                OnValueChangedCals("PAbrasion3");
            }
        }
        /// <summary>
        /// 混凝土干缩平均值
        /// </summary>
        public decimal? PAvgAbrasion
        {
            get { return _avgabrasion; }
            set
            {
                // The nested call matches no branch, so it only runs the base handler.
                _avgabrasion = value;
                //属性变更计算
                OnValueChangedCals("PAvgAbrasion");
            }
        }
        #endregion

        #region 值更改事件


        /// <summary>
        /// 属性变更时后台计算过程
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            //混凝土干缩求值
            if (propertyName == "PmInit1" || propertyName == "PmAfter1")
            {
                // Both masses are needed. If either is missing the result is cleared, which also
                // clears the average through the nested call.
                if (PmInit1 != null && PmAfter1 != null)
                {
                    // The result is (initial − later) ÷ 0.0125, rounded to three digits. Example:
                    // 10.000 and 9.990 give 0.010 ÷ 0.0125 = 0.800. A mass gain gives a negative
                    // value.
                    PAbrasion1 = DataConvert.RoundNumeric(GetmDry(PmInit1.Value, PmAfter1.Value), 3);
                }
                else
                {
                    PAbrasion1 = null;
                }
            }
            if (propertyName == "PmInit2" || propertyName == "PmAfter2")
            {
                if (PmInit2 != null && PmAfter2 != null)
                {
                    PAbrasion2 = DataConvert.RoundNumeric(GetmDry(PmInit2.Value, PmAfter2.Value), 3);
                }
                else
                {
                    PAbrasion2 = null;
                }
            }
            if (propertyName == "PmInit3" || propertyName == "PmAfter3")
            {
                if (PmInit3 != null && PmAfter3 != null)
                {
                    PAbrasion3 = DataConvert.RoundNumeric(GetmDry(PmInit3.Value, PmAfter3.Value), 3);
                }
                else
                {
                    PAbrasion3 = null;
                }
            }

            //干缩、湿胀数据平均值自动计算
            if (propertyName == "PAbrasion1" || propertyName == "PAbrasion2" || propertyName == "PAbrasion3")
            {
                if (SetMsg != null)
                {
                    // Any earlier message is cleared first, so a warning does not linger after the
                    // data changes.
                    SetMsg(string.Empty);
                }

                if (PAbrasion1 != null && PAbrasion2 != null && PAbrasion3 !=null)
                {
                    // Example: 0.800, 0.820 and 1.200 give a mean of 0.940 and a tolerance of
                    // 0.141. The first two differ from the mean by 0.140 and 0.120 and are kept;
                    // 1.200 differs by 0.260 and is dropped.
                    decimal avg = GetSGAvg(PAbrasion1.Value, PAbrasion2.Value, PAbrasion3.Value);
                    List<decimal> avgList = new List<decimal>();
                    // The tolerance is 15% of the mean's magnitude, so a negative mean is handled
                    // the same way. This matters for swelling data, where
                    // masses increase.
                    if (Math.Abs(PAbrasion1.Value - avg) <= Math.Abs(avg) * 0.15M)
                    {
                        avgList.Add(PAbrasion1.Value);
                    }
                    if (Math.Abs(PAbrasion2.Value - avg) <= Math.Abs(avg) * 0.15M)
                    {
                        avgList.Add(PAbrasion2.Value);
                    }
                    if (Math.Abs(PAbrasion3.Value - avg) <= Math.Abs(avg) * 0.15M)
                    {
                        avgList.Add(PAbrasion3.Value);
                    }
                    // With one or no value kept, the group has no result and the retest message is
                    // sent.
                    if (avgList.Count <= 1)
                    {
                        PAvgAbrasion = null;
                        if (SetMsg != null)
                        {
                            SetMsg(WAVGMESSAGE);
                        }
                    }
                    else
                    {
                        // Two or three kept values are averaged by TestCalculate.AutoAvg, and the
                        // result is then rounded to three digits.
                        decimal? average = TestCalculate.AutoAvg(avgList);
                        PAvgAbrasion = DataConvert.RoundNumeric(average.Value, 3);
                    }
                }
                else
                {
                    // Until all three results exist, the average stays empty and no message is
                    // shown, since it was cleared above.
                    PAvgAbrasion = null;
                }
            }
         
        }

        #endregion

        #region 计算
        /// <summary>
        /// Both delegates are public static fields shared by every instance, so assigning a new
        /// delegate changes the calculation for all entries.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetmDry = (arg1, arg2) => { return (arg1 - arg2) / 0.0125M; };
        public static Func<decimal, decimal, decimal, decimal> GetSGAvg = (arg1, arg2, arg3) => { return (arg1 + arg2 + arg3) / 3M; };

        /// <summary>
        /// 混凝土干缩、湿胀是否录入判断函数
        /// </summary>
        /// <returns>数据是否录入判断标志</returns>
        public bool CheckIsNull()
        {
            // Returns true only when all six masses are empty. The computed results and the
            // average are not checked.
            if (PmInit1 == null && PmAfter1 == null && PmInit2 == null && PmAfter2 == null && PmInit3 == null && PmAfter3 == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

    }
}
