/*
 * Stores one asphalt relative-density test with two parallel determinations, and recomputes the
 * derived densities when an input is changed through its P-prefixed property. Each value has one
 * private field shared by a plain property and a P-prefixed one. Only the setters of the P
 * properties and of dAvg and dRelativeAvg call OnValueChangedCals, and that method recalculates
 * only for the input names it lists. It picks a water-density factor from the test temperature,
 * applies the formula for the asphalt group, and averages the two runs with GetAvg. Through the
 * SetMsg callback it clears or posts a warning when IsOverDiff finds the runs too far apart.
 * CheckIsNull reports whether the measured and result fields are all empty.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 沥青相对密度
    /// </summary>
    [Serializable]
    public class Test080101DetailEntry : BaseEntry
    {
        /// <summary>
        /// Posted for the emulsified and liquid asphalt group, whose allowed difference in
        /// IsOverDiff is 0.003; WAvgMessage2 goes with the solid group's 0.01 limit.
        /// </summary>
        const string WAvgMessage1 = "两次试验结果差值＞0.003，请重新试验！";
        const string WAvgMessage2 = "两次试验结果差值＞0.01，请重新试验！";

        /// <summary>
        /// Callback that receives warning text. It is excluded from serialization, and every call
        /// site checks it for null, so an entry without a callback still calculates.
        /// </summary>
        [NonSerialized]
        public Test080101EntryShowMessage SetMsg;

        #region

        private int? _testserial;
        /// <summary>
        /// 试验顺序
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private string _asphtype;
        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; }
        }

        /// <summary>
        /// 试验温度
        /// </summary>
        private decimal? _t;

        /// <summary>
        /// 试验温度
        /// </summary>
        public decimal? T
        {
            get { return _t; }
            set { _t = value; }
        }

        /// <summary>
        /// 容量瓶+水的质量 第一次
        /// </summary>
        private decimal? _mpycn1;

        /// <summary>
        /// 容量瓶+水的质量
        /// </summary>
        public decimal? mPycn1
        {
            get { return _mpycn1; }
            set { _mpycn1 = value; }
        }

        /// <summary>
        /// 容量瓶+水+玻璃片的质量 第一次
        /// </summary>
        private decimal? _mpycnwater1;

        /// <summary>
        /// 容量瓶+水+玻璃片的质量
        /// </summary>
        public decimal? mPycnWater1
        {
            get { return _mpycnwater1; }
            set { _mpycnwater1 = value; }
        }

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量 第一次
        /// </summary>
        private decimal? _mpycnsmpl1;

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量
        /// </summary>
        public decimal? mPycnSmpl1
        {
            get { return _mpycnsmpl1; }
            set { _mpycnsmpl1 = value; }
        }

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量 第一次
        /// </summary>
        private decimal? _mpycnwatersmpl1;

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量
        /// </summary>
        public decimal? mPycnWaterSmpl1
        {
            get { return _mpycnwatersmpl1; }
            set { _mpycnwatersmpl1 = value; }
        }

        /// <summary>
        /// 密度 第一次
        /// </summary>
        private decimal? _d1;

        /// <summary>
        /// 密度
        /// </summary>
        public decimal? d1
        {
            get { return _d1; }
            set { _d1 = value; }
        }

        /// <summary>
        /// 相对密度 第一次
        /// </summary>
        private decimal? _drelative1;

        /// <summary>
        /// 相对密度
        /// </summary>
        public decimal? dRelative1
        {
            get { return _drelative1; }
            set { _drelative1 = value; }
        }

        /// <summary>
        /// 容量瓶+水的质量 第二次
        /// </summary>
        private decimal? _mpycn2;

        /// <summary>
        /// 容量瓶+水的质量 
        /// </summary>
        public decimal? mPycn2
        {
            get { return _mpycn2; }
            set { _mpycn2 = value; }
        }

        /// <summary>
        /// 容量瓶+水+玻璃片的质量 第二次
        /// </summary>
        private decimal? _mpycnwater2;

        /// <summary>
        /// 容量瓶+水+玻璃片的质量
        /// </summary>
        public decimal? mPycnWater2
        {
            get { return _mpycnwater2; }
            set { _mpycnwater2 = value; }
        }

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量 第二次
        /// </summary>
        private decimal? _mpycnsmpl2;

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量
        /// </summary>
        public decimal? mPycnSmpl2
        {
            get { return _mpycnsmpl2; }
            set { _mpycnsmpl2 = value; }
        }

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量 第二次
        /// </summary>
        private decimal? _mpycnwatersmpl2;

        /// <summary>
        /// 试样+容量瓶+水+玻璃片的质量
        /// </summary>
        public decimal? mPycnWaterSmpl2
        {
            get { return _mpycnwatersmpl2; }
            set { _mpycnwatersmpl2 = value; }
        }

        /// <summary>
        /// 密度 第二次
        /// </summary>
        private decimal? _d2;

        /// <summary>
        /// 密度
        /// </summary>
        public decimal? d2
        {
            get { return _d2; }
            set { _d2 = value; }
        }

        /// <summary>
        /// 相对密度 第二次
        /// </summary>
        private decimal? _drelative2;

        /// <summary>
        /// 相对密度
        /// </summary>
        public decimal? dRelative2
        {
            get { return _drelative2; }
            set { _drelative2 = value; }
        }

        /// <summary>
        /// 密度平均值
        /// </summary>
        private decimal? _davg;

        /// <summary>
        /// 密度平均值
        /// </summary>
        public decimal? dAvg
        {
            get { return _davg; }
            set 
            {
                _davg = value;
                // Passes the name "dAvg", which is not in the input list of OnValueChangedCals, so
                // the call does nothing beyond the base class handling.
                OnValueChangedCals("dAvg");
            }
        }

        /// <summary>
        /// 相对密度平均值
        /// </summary>
        private decimal? _drelativeavg;

        /// <summary>
        /// 相对密度平均值
        /// </summary>
        public decimal? dRelativeAvg
        {
            get { return _drelativeavg; }
            set 
            {
                _drelativeavg = value;
                OnValueChangedCals("dRelativeAvg");
            }
        }

        #endregion

        #region 新增属性

        /// <summary>
        /// 试验顺序
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                // The name passed must match a string tested in OnValueChangedCals exactly.
                // PTestSerial is not in that list, so changing the test order never recalculates
                // anything.
                OnValueChangedCals("PTestSerial");

            }
        }
        public string PAsphType
        {
            get { return _asphtype; }
            set
            {
                _asphtype = value;
                // PAsphType is an input name, so choosing a type recomputes all four run results
                // and both averages.
                OnValueChangedCals("PAsphType");

            }
        }
        public decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                OnValueChangedCals("PT");

            }
        }
        public decimal? PmPycn1
        {
            get { return _mpycn1; }
            set
            {
                _mpycn1 = value;
                OnValueChangedCals("PmPycn1");

            }
        }
        public decimal? PmPycnWater1
        {
            get { return _mpycnwater1; }
            set
            {
                _mpycnwater1 = value;
                OnValueChangedCals("PmPycnWater1");

            }
        }
        public decimal? PmPycnSmpl1
        {
            get { return _mpycnsmpl1; }
            set
            {
                _mpycnsmpl1 = value;
                OnValueChangedCals("PmPycnSmpl1");

            }
        }
        public decimal? PmPycnWaterSmpl1
        {
            get { return _mpycnwatersmpl1; }
            set
            {
                _mpycnwatersmpl1 = value;
                OnValueChangedCals("PmPycnWaterSmpl1");

            }
        }
        public decimal? Pd1
        {
            get { return _d1; }
            set
            {
                _d1 = value;
                // The calculation writes its results through Pd1, PdRelative1, Pd2, PdRelative2
                // and the two average properties. Their names are not in the input list, so these
                // nested calls skip the recalculation and cannot recurse.
                OnValueChangedCals("Pd1");

            }
        }
        public decimal? PdRelative1
        {
            get { return _drelative1; }
            set
            {
                _drelative1 = value;
                OnValueChangedCals("PdRelative1");

            }
        }
        public decimal? PmPycn2
        {
            get { return _mpycn2; }
            set
            {
                _mpycn2 = value;
                OnValueChangedCals("PmPycn2");

            }
        }
        public decimal? PmPycnWater2
        {
            get { return _mpycnwater2; }
            set
            {
                _mpycnwater2 = value;
                OnValueChangedCals("PmPycnWater2");

            }
        }
        public decimal? PmPycnSmpl2
        {
            get { return _mpycnsmpl2; }
            set
            {
                _mpycnsmpl2 = value;
                OnValueChangedCals("PmPycnSmpl2");

            }
        }
        public decimal? PmPycnWaterSmpl2
        {
            get { return _mpycnwatersmpl2; }
            set
            {
                _mpycnwatersmpl2 = value;
                OnValueChangedCals("PmPycnWaterSmpl2");

            }
        }
        public decimal? Pd2
        {
            get { return _d2; }
            set
            {
                _d2 = value;
                OnValueChangedCals("Pd2");

            }
        }
        public decimal? PdRelative2
        {
            get { return _drelative2; }
            set
            {
                _drelative2 = value;
                OnValueChangedCals("PdRelative2");

            }
        }
        public decimal? PdAvg
        {
            get { return _davg; }
            set
            {
                _davg = value;
                OnValueChangedCals("PdAvg");

            }
        }
        public decimal? PdRelativeAvg
        {
            get { return _drelativeavg; }
            set
            {
                _drelativeavg = value;
                OnValueChangedCals("PdRelativeAvg");

            }
        }

        #endregion

        /// <summary>
        /// The base handler runs first, outside the try, so an exception there reaches the caller.
        /// An exception thrown below is only logged, and results assigned before it stay in place.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            try
            {
                // K turns the ratio into a density. PT of 15 gives 0.99910 and 25 gives 0.9971.
                // Any other or null PT leaves K null, which makes Pd1 and Pd2 null while the
                // relative densities are still computed.
                decimal? K = null;
                if (PT == 15)
                {
                    K = 0.99910m;
                }
                else if (PT == 25)
                {
                    K = 0.9971m;
                }
                // Only changes to these input properties recalculate. Setting a plain property
                // such as mPycn1 writes the same field without triggering, so values loaded that
                // way are not recomputed until one of these P names is set.
                if (PropertyName == "PAsphType" || PropertyName == "PT" || PropertyName == "PmPycn1" ||
                    PropertyName == "PmPycnWater1" || PropertyName == "PmPycnSmpl1" || PropertyName == "PmPycnWaterSmpl1"
                    || PropertyName == "PmPycn2" || PropertyName == "PmPycnWater2" || PropertyName == "PmPycnSmpl2" ||
                    PropertyName == "PmPycnWaterSmpl2")
                {
                    //乳化、液体类沥青
                    if (PAsphType == "乳化沥青" || PAsphType == "改性乳化沥青" || PAsphType == "液体石油沥青")
                    {


                        #region d1计算

                            // For this group, d1 is (PmPycnSmpl1 − PmPycn1) / (PmPycnWater1 −
                            // PmPycn1) × K; the guard needs the three masses, a nonzero
                            // denominator and a known K. Example: masses 50, 150 and 151.5 at T =
                            // 25 give 101.5 / 100 = 1.015, and multiplying by 0.9971 gives
                            // 1.0120565 before RoundNumeric with 3.
                            if (PmPycnSmpl1.HasValue && PmPycn1.HasValue && PmPycnWater1.HasValue &&
                                (PmPycnWater1.Value - PmPycn1.Value) != 0 && K.HasValue
                            )
                            {
                                Pd1 = DataConvert.RoundNumeric((PmPycnSmpl1.Value - PmPycn1.Value) / (PmPycnWater1.Value - PmPycn1.Value) * K.Value, 3);
                            }
                            else
                            {
                                Pd1 = null;
                            }
                        #endregion

                        #region dRelative1计算

                            // Same ratio without K, so it does not depend on the temperature; with
                            // the numbers above it is 1.015.
                            if (PmPycnSmpl1.HasValue && PmPycn1.HasValue && PmPycnWater1.HasValue &&
                                (PmPycnWater1.Value - PmPycn1.Value) != 0)
                            {
                                PdRelative1 =
                                    DataConvert.RoundNumeric(
                                        (PmPycnSmpl1.Value - PmPycn1.Value) / (PmPycnWater1.Value - PmPycn1.Value), 3);
                            }
                            else
                            {
                                PdRelative1 = null;
                            }

                        #endregion

                        #region d2计算

                            // Second run, the same formula on the run-2 fields. A missing input or
                            // a zero denominator sets Pd2 to null rather than keeping an old
                            // value.
                            if (PmPycnSmpl2.HasValue && PmPycn2.HasValue && PmPycnWater2.HasValue &&
                                (PmPycnWater2.Value - PmPycn2.Value) != 0 && K.HasValue
                            )
                            {
                                Pd2 = DataConvert.RoundNumeric((PmPycnSmpl2.Value - PmPycn2.Value) / (PmPycnWater2.Value - PmPycn2.Value) * K.Value, 3);
                            }
                            else
                            {
                                Pd2 = null;
                            }

                        #endregion

                        #region dRelative2计算

                            if (PmPycnSmpl2.HasValue && PmPycn2.HasValue && PmPycnWater2.HasValue &&
                                (PmPycnWater2.Value - PmPycn2.Value) != 0)
                            {
                                PdRelative2 =
                                    DataConvert.RoundNumeric(
                                        (PmPycnSmpl2.Value - PmPycn2.Value) / (PmPycnWater2.Value - PmPycn2.Value), 3);
                            }
                            else
                            {
                                PdRelative2 = null;
                            }

                        #endregion


                    } //固体类沥青
                    else if (PAsphType == "道路石油沥青" || PAsphType == "改性沥青" || PAsphType == "煤沥青")
                    {
                        #region d1计算
                            // For the solid group, the denominator also subtracts
                            // (PmPycnWaterSmpl1 − PmPycnSmpl1), so the fourth mass is required.
                            // Example: masses 50, 150, 80 and 151 give 30 / (100 − 71) = 30 / 29 ≈
                            // 1.03448. At T = 15, multiplying by 0.99910 gives about 1.03355
                            // before rounding.
                            if (PmPycnSmpl1.HasValue && PmPycn1.HasValue && PmPycnWater1.HasValue &&
                                PmPycnWaterSmpl1.HasValue &&
                                (((PmPycnWater1.Value - PmPycn1.Value) - (PmPycnWaterSmpl1.Value - PmPycnSmpl1.Value)) != 0)
                                && K.HasValue
                            )
                            {
                                Pd1 = DataConvert.RoundNumeric((PmPycnSmpl1.Value - PmPycn1.Value) / ((PmPycnWater1.Value - PmPycn1.Value) - (PmPycnWaterSmpl1.Value - PmPycnSmpl1.Value)) * K.Value, 3);
                            }
                            else
                            {
                                Pd1 = null;
                            }
                        #endregion

                        #region  dRelativel1计算

                            // Relative density uses the same quotient without K, about 1.03448
                            // before rounding in the example above.
                            if (PmPycnSmpl1.HasValue && PmPycn1.HasValue && PmPycnWater1.HasValue &&
                                PmPycnWaterSmpl1.HasValue &&
                                (((PmPycnWater1.Value - PmPycn1.Value) - (PmPycnWaterSmpl1.Value - PmPycnSmpl1.Value)) != 0)
                            )
                            {
                                PdRelative1 = DataConvert.RoundNumeric((PmPycnSmpl1.Value - PmPycn1.Value) / ((PmPycnWater1.Value - PmPycn1.Value) - (PmPycnWaterSmpl1.Value - PmPycnSmpl1.Value)), 3);
                            }
                            else
                            {
                                PdRelative1 = null;
                            }

                        #endregion

                        #region d2计算

                            // Run 2 of the solid formula. The difference test prevents division by
                            // zero, and any missing mass sets Pd2 to null.
                            if (PmPycnSmpl2.HasValue && PmPycn2.HasValue && PmPycnWater2.HasValue &&
                                PmPycnWaterSmpl2.HasValue &&
                                (((PmPycnWater2.Value - PmPycn2.Value) - (PmPycnWaterSmpl2.Value - PmPycnSmpl2.Value)) != 0)
                                && K.HasValue
                            )
                            {
                                Pd2 = DataConvert.RoundNumeric((PmPycnSmpl2.Value - PmPycn2.Value) / ((PmPycnWater2.Value - PmPycn2.Value) - (PmPycnWaterSmpl2.Value - PmPycnSmpl2.Value)) * K.Value, 3);
                            }
                            else
                            {
                                Pd2 = null;
                            }

                        #endregion

                        #region dRelative2计算

                            if (PmPycnSmpl2.HasValue && PmPycn2.HasValue && PmPycnWater2.HasValue &&
                                PmPycnWaterSmpl2.HasValue &&
                                (((PmPycnWater2.Value - PmPycn2.Value) - (PmPycnWaterSmpl2.Value - PmPycnSmpl2.Value)) != 0)
                            )
                            {
                                PdRelative2 = DataConvert.RoundNumeric((PmPycnSmpl2.Value - PmPycn2.Value) / ((PmPycnWater2.Value - PmPycn2.Value) - (PmPycnWaterSmpl2.Value - PmPycnSmpl2.Value)), 3);
                            }
                            else
                            {
                                PdRelative2 = null;
                            }
                        #endregion
                    }

                    // Runs for any listed input, even when PAsphType is in neither group. In that
                    // case neither branch ran, so the averages come from whatever run values were
                    // already stored.
                    PdAvg = GetAvg(Pd1, Pd2, 3);
                    PdRelativeAvg = GetAvg(PdRelative1, PdRelative2, 3);

                    // An empty string is sent first on every recalculation, so an earlier warning
                    // is cleared before the difference check decides whether to post a new one.
                    if (SetMsg != null)
                    {
                        SetMsg.Invoke(string.Empty);
                    }
                    // The check compares the densities d, not the relative densities, and needs
                    // both runs; with one run the average is simply that run's value.
                    if (null != Pd1 && null != Pd2)
                    {
                        // Example for the emulsified group: 1.012 and 1.016 differ by 0.004, which
                        // is more than 0.003, so the warning is posted and PdAvg is cleared. For a
                        // solid type the same pair is within 0.01, and the average of 1.014 is
                        // kept.
                        if (IsOverDiff(Pd1.Value, Pd2.Value))
                        {
                            if (PAsphType == "乳化沥青" || PAsphType == "改性乳化沥青" || PAsphType == "液体石油沥青")
                            {
                                if (SetMsg != null)
                                {
                                    SetMsg.Invoke(WAvgMessage1);
                                }
                            }
                            else if (PAsphType == "道路石油沥青" || PAsphType == "改性沥青" || PAsphType == "煤沥青")
                            {
                                if (SetMsg != null)
                                {
                                    SetMsg.Invoke(WAvgMessage2);
                                }
                            }
                            // Only the density average is cleared; PdRelativeAvg keeps its value
                            // even when the runs disagree.
                            PdAvg = null;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so an input setter never fails because
                // of the calculation.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the mean when both values exist, the single value when only one exists, and null
        /// when neither does. Every non-null result passes through RoundNumeric with len; for
        /// example, null and 1.012 give 1.012.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? result = null;
            if (exp1 != null && exp2 != null)
            {
                result = DataConvert.RoundNumeric(((exp1.Value + exp2.Value) / 2), len);
            }
            else if (exp1 == null && exp2 != null)
            {
                result = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                result = DataConvert.RoundNumeric(exp1.Value, len);
            }
            return result;
        }

        /// <summary>
        /// 相对密度平均值合格判断
        /// </summary>
        public bool IsOverDiff(decimal w1, decimal w2)
        {
            // Reads AsphType, which shares its field with PAsphType. The limit is strict, so a
            // difference of exactly 0.003 or 0.01 passes. Any type outside both groups, including
            // null, is never over the limit.
            bool Result = false;
            // The absolute value makes the order of the two runs irrelevant.
            decimal w = Math.Abs(w1 - w2);

            if (AsphType == "乳化沥青" || AsphType == "改性乳化沥青" || AsphType == "液体石油沥青")
            {
                //乳化、液体类沥青
                if (w > 0.003m)
                {
                    Result = true;
                }
            }
            else if (AsphType == "道路石油沥青" || AsphType == "改性沥青" || AsphType == "煤沥青")
            {
                //固体类沥青  
                if (w > 0.01m)
                {
                    Result = true;
                }
            }
            return Result;
        }

        #region Check方法
        /// <summary>
        /// 判断数据是否全为空
        /// </summary>
        public bool CheckIsNull()
        {
            // True only when all fifteen measured and result values are null. TestSerial and
            // AsphType are not checked, so an entry with only those set still counts as empty.
            if (T == null && mPycn1 == null && mPycnWater1 == null &&
                    mPycnSmpl1 == null && mPycnWaterSmpl1 == null && d1 == null &&
                    dRelative1 == null && mPycn2 == null && mPycnWater2 == null &&
                    mPycnSmpl2 == null && mPycnWaterSmpl2 == null && d2 == null &&
                    dRelative2 == null && dAvg == null && dRelativeAvg == null)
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
