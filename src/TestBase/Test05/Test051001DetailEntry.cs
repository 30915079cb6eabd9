/*
 * Holds one row of a splitting tensile strength test: the specimen size, forming and test dates,
 * age, and for each of three specimens two lengths, a maximum load and a computed strength, plus a
 * group value and its label. Each value lives in one private field that two properties reach. The
 * plain property only stores the value, while the P-prefixed one stores it and then calls
 * OnValueChangedCals with its own name. OnValueChangedCals dispatches on that name to fill lengths
 * from the size, derive the age from the dates, compute each specimen's strength and then choose
 * the group value. Because it writes through P properties, it re-enters itself, so a single edit
 * cascades through every dependent value. Filling data through the plain properties runs no
 * calculation at all.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 劈裂抗拉强度试验详细Entry
    /// </summary>
    [Serializable]
    public class Test051001DetailEntry : BaseEntry
    {
        /// <summary>
        /// 规格 - 100×100×100
        /// </summary>
        public const string CONTENT_SPECSIZE1 = "100×100×100";

        /// <summary>
        /// 规格 - 150×150×150
        /// </summary>
        public const string CONTENT_SPECSIZE2 = "150×150×150";

        /// <summary>
        /// 规格 - φ150×300
        /// </summary>
        public const string CONTENT_SPECSIZE3 = "φ150×300";

        /// <summary>
        /// 规格 - φ100×200
        /// </summary>
        public const string CONTENT_SPECSIZE4 = "φ100×200";

        /// <summary>
        /// 规格 - φ200×400
        /// </summary>
        public const string CONTENT_SPECSIZE5 = "φ200×400";

        /// <summary>
        /// The [NonSerialized] attribute keeps this callback delegate out of the serialized state,
        /// unlike the data fields below.
        /// </summary>
        [NonSerialized]
        public Action<string> SetMsg;

        #region 字段的定义

        /// <summary>
        /// Each backing field is shared by a plain property and a P-prefixed property, so both read
        /// and write the same value. Nullable types let an empty input be told apart from zero.
        /// </summary>
        private string _specsize;
        private int? _specgroupid;
        private string _projpos;
        private DateTime? _formdate;
        private DateTime? _spectestdate;
        private int? _age;
        private decimal? _l1st1;
        private decimal? _l2nd1;
        private decimal? _limitload1;
        private decimal? _splitensstrth1;
        private decimal? _l1st2;
        private decimal? _l2nd2;
        private decimal? _limitload2;
        private decimal? _splitensstrth2;
        private decimal? _l1st3;
        private decimal? _l2nd3;
        private decimal? _limitload3;
        private decimal? _splitensstrth3;
        private decimal? _avgsplitensstrth;
        private string _avgcmprstrthprop;


        /// <summary>
        /// 规格
        /// </summary>
        public string SpecSize
        {
            get
            {
                return _specsize;
            }
            set
            {
                // Stores the value without calling OnValueChangedCals, so lengths, age and
                // strengths are not refilled or recomputed.
                _specsize = value;
            }
        }

        /// <summary>
        /// 试块组ID
        /// </summary>
        public int? SpecGroupID 
        {
            get
            {
                return _specgroupid;
            }
            set
            {
                _specgroupid = value;
            }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get
            {
                return _projpos;
            }
            set
            {
                _projpos = value;
            }
        }

        /// <summary>
        /// 成形日期
        /// </summary>
        public DateTime? FormDate 
        {
            get
            {
                return _formdate;
            }
            set
            {
                _formdate = value;
            }
        }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? SpecTestDate 
        {
            get
            {
                return _spectestdate;
            }
            set
            {
                _spectestdate = value;
            }
        }

        /// <summary>
        /// 龄期
        /// </summary>
        public int? Age 
        {
            get
            {
                return _age;
            }
            set
            {
                _age = value;
            }
        }

        /// <summary>
        /// 长1 - 试块1
        /// </summary>
        public decimal? L1st1 
        {
            get
            {
                return _l1st1;
            }
            set
            {
                _l1st1 = value;
            }
        }

        /// <summary>
        /// 长2 - 试块1
        /// </summary>
        public decimal? L2nd1 
        {
            get
            {
                return _l2nd1;
            }
            set
            {
                _l2nd1 = value;
            }
        }

        /// <summary>
        /// 最大荷载 - 试块1
        /// </summary>
        public decimal? LimitLoad1
        {
            get
            {
                return _limitload1;
            }
            set
            {
                _limitload1 = value;
            }
        }

        /// <summary>
        /// 劈裂抗拉强度 - 试块1
        /// </summary>
        public decimal? SpliTensStrth1
        {
            get
            {
                return _splitensstrth1;
            }
            set
            {
                _splitensstrth1 = value;
            }
        }

        /// <summary>
        /// 长1 - 试块2
        /// </summary>
        public decimal? L1st2 
        {
            get
            {
                return _l1st2;
            }
            set
            {
                _l1st2 = value;
            }
        }

        /// <summary>
        /// 长2 - 试块2
        /// </summary>
        public decimal? L2nd2 
        {
            get
            {
                return _l2nd2;
            }
            set
            {
                _l2nd2 = value;
            }
        }

        /// <summary>
        /// 最大荷载 - 试块2
        /// </summary>
        public decimal? LimitLoad2
        {
            get
            {
                return _limitload2;
            }
            set
            {
                _limitload2 = value;
            }
        }

        /// <summary>
        /// 劈裂抗拉强度 - 试块2
        /// </summary>
        public decimal? SpliTensStrth2
        {
            get
            {
                return _splitensstrth2;
            }
            set
            {
                _splitensstrth2 = value;
            }
        }

        /// <summary>
        /// 长1 - 试块3
        /// </summary>
        public decimal? L1st3 
        {
            get
            {
                return _l1st3;
            }
            set
            {
                _l1st3 = value;
            }
        }

        /// <summary>
        /// 长2 - 试块3
        /// </summary>
        public decimal? L2nd3 
        {
            get
            {
                return _l2nd3;
            }
            set
            {
                _l2nd3 = value;
            }
        }

        /// <summary>
        /// 最大荷载 - 试块3
        /// </summary>
        public decimal? LimitLoad3
        {
            get
            {
                return _limitload3;
            }
            set
            {
                _limitload3 = value;
            }
        }

        /// <summary>
        /// 劈裂抗拉强度 - 试块3
        /// </summary>
        public decimal? SpliTensStrth3
        {
            get
            {
                return _splitensstrth3;
            }
            set
            {
                _splitensstrth3 = value;
            }
        }

        /// <summary>
        /// 劈裂抗拉强度(取值)
        /// </summary>
        public decimal? AvgSpliTensStrth
        {
            get
            {
                // Group value chosen in OnValueChangedCals. It is null when any of the three
                // strengths is missing or when both gaps around the median exceed the limit.
                return _avgsplitensstrth;
            }
            set
            {
                _avgsplitensstrth = value;
            }
        }

        /// <summary>
        /// 劈裂抗拉强度(属性)
        /// </summary>
        public string AvgCmprStrthProp
        {
            get
            {
                // Label of how the group value was chosen: 平均值, 中值 or 无效. It is null when the
                // three strengths are incomplete.
                return _avgcmprstrthprop;
            }
            set
            {
                _avgcmprstrthprop = value;
            }
        }

        #endregion

        #region 属性的定义

        /// <summary>
        /// 规格 - 属性
        /// </summary>
        public string PSpecSize 
        {
            get
            {
                return _specsize;
            }
            set
            {
                // After storing, OnValueChangedCals refills all six lengths from the size and
                // recomputes the three strengths.
                _specsize = value;

                //属性变更计算
                OnValueChangedCals("PSpecSize");
            }
        }

        /// <summary>
        /// 试块组ID - 属性
        /// </summary>
        public int? PSpecGroupID 
        {
            get
            {
                return _specgroupid;
            }
            set
            {
                _specgroupid = value;

                //属性变更计算
                OnValueChangedCals("PSpecGroupID");
            }
        }

        /// <summary>
        /// 工程部位 - 属性
        /// </summary>
        public string PProjPos 
        {
            get
            {
                return _projpos;
            }
            set
            {
                _projpos = value;

                //属性变更计算
                OnValueChangedCals("PProjPos");
            }
        }

        /// <summary>
        /// 成形日期 - 属性
        /// </summary>
        public DateTime? PFormDate 
        {
            get
            {
                return _formdate;
            }
            set
            {
                // Changing either date reruns the age calculation, which writes PAge through its
                // own setter.
                _formdate = value;

                //属性变更计算
                OnValueChangedCals("PFormDate");
            }
        }

        /// <summary>
        /// 试验日期 - 属性
        /// </summary>
        public DateTime? PSpecTestDate 
        {
            get
            {
                return _spectestdate;
            }
            set
            {
                _spectestdate = value;

                //属性变更计算
                OnValueChangedCals("PSpecTestDate");
            }
        }

        /// <summary>
        /// 龄期 - 属性
        /// </summary>
        public int? PAge 
        {
            get
            {
                return _age;
            }
            set
            {
                _age = value;

                //属性变更计算
                OnValueChangedCals("PAge");
            }
        }

        /// <summary>
        /// 长1 - 试块1 - 属性
        /// </summary>
        public decimal? PL1st1 
        {
            get
            {
                return _l1st1;
            }
            set
            {
                // Recomputes specimen 1's strength, but only when the size equals one of the five
                // constants.
                _l1st1 = value;

                //属性变更计算
                OnValueChangedCals("PL1st1");
            }
        }

        /// <summary>
        /// 长2 - 试块1 - 属性
        /// </summary>
        public decimal? PL2nd1 
        {
            get
            {
                return _l2nd1;
            }
            set
            {
                _l2nd1 = value;

                //属性变更计算
                OnValueChangedCals("PL2nd1");
            }
        }

        /// <summary>
        /// 最大荷载 - 试块1 - 属性
        /// </summary>
        public decimal? PLimitLoad1
        {
            get
            {
                return _limitload1;
            }
            set
            {
                _limitload1 = value;

                //属性变更计算
                OnValueChangedCals("PLimitLoad1");
            }
        }

        /// <summary>
        /// 劈裂抗拉强度 - 试块1
        /// </summary>
        public decimal? PSpliTensStrth1
        {
            get
            {
                return _splitensstrth1;
            }
            set
            {
                // Besides storing, this triggers the three-specimen group evaluation in
                // OnValueChangedCals. This happens whether the value was typed in or computed.
                _splitensstrth1 = value;

                //属性变更计算
                OnValueChangedCals("PSpliTensStrth1");
            }
        }

        /// <summary>
        /// 长1 - 试块2 - 属性
        /// </summary>
        public decimal? PL1st2 
        {
            get
            {
                return _l1st2;
            }
            set
            {
                _l1st2 = value;

                //属性变更计算
                OnValueChangedCals("PL1st2");
            }
        }

        /// <summary>
        /// 长2 - 试块2 - 属性
        /// </summary>
        public decimal? PL2nd2 
        {
            get
            {
                return _l2nd2;
            }
            set
            {
                _l2nd2 = value;

                //属性变更计算
                OnValueChangedCals("PL2nd2");
            }
        }

        /// <summary>
        /// 最大荷载 - 试块2 - 属性
        /// </summary>
        public decimal? PLimitLoad2
        {
            get
            {
                return _limitload2;
            }
            set
            {
                _limitload2 = value;

                //属性变更计算
                OnValueChangedCals("PLimitLoad2");
            }
        }

        /// <summary>
        /// 劈裂抗拉强度 - 试块2
        /// </summary>
        public decimal? PSpliTensStrth2
        {
            get
            {
                return _splitensstrth2;
            }
            set
            {
                _splitensstrth2 = value;

                //属性变更计算
                OnValueChangedCals("PSpliTensStrth2");
            }
        }

        /// <summary>
        /// 长1 - 试块3 - 属性
        /// </summary>
        public decimal? PL1st3 
        {
            get
            {
                return _l1st3;
            }
            set
            {
                _l1st3 = value;

                //属性变更计算
                OnValueChangedCals("PL1st3");
            }
        }

        /// <summary>
        /// 长2 - 试块3 - 属性
        /// </summary>
        public decimal? PL2nd3 
        {
            get
            {
                return _l2nd3;
            }
            set
            {
                _l2nd3 = value;

                //属性变更计算
                OnValueChangedCals("PL2nd3");
            }
        }

        /// <summary>
        /// 最大荷载 - 试块3 - 属性
        /// </summary>
        public decimal? PLimitLoad3
        {
            get
            {
                return _limitload3;
            }
            set
            {
                _limitload3 = value;

                //属性变更计算
                OnValueChangedCals("PLimitLoad3");
            }
        }

        /// <summary>
        /// 劈裂抗拉强度 - 试块3
        /// </summary>
        public decimal? PSpliTensStrth3
        {
            get
            {
                return _splitensstrth3;
            }
            set
            {
                _splitensstrth3 = value;

                //属性变更计算
                OnValueChangedCals("PSpliTensStrth3");
            }
        }

        /// <summary>
        /// 劈裂抗拉强度(取值)
        /// </summary>
        public decimal? PAvgSpliTensStrth
        {
            get
            {
                return _avgsplitensstrth;
            }
            set
            {
                // The nested call that follows matches no calculation branch, so it only reaches
                // the base handler and RefreshData.
                _avgsplitensstrth = value;

                //属性变更计算
                OnValueChangedCals("PAvgSpliTensStrth");
            }
        }

        /// <summary>
        /// 劈裂抗拉强度(属性)
        /// </summary>
        public string PAvgCmprStrthProp
        {
            get
            {
                return _avgcmprstrthprop;
            }
            set
            {
                _avgcmprstrthprop = value;

                //属性变更计算
                OnValueChangedCals("PAvgCmprStrthProp");
            }
        }

        #endregion

        #region 值更改事件

        /// <summary>
        /// 属性变更时后台计算过程
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
 
            // A new size first overwrites all six lengths through SetValue, and each of those
            // writes re-enters this method. The branches below then recompute all three strengths
            // again with the final lengths.
            if (propertyName == "PSpecSize")
            {
                SetValue();
            }
            if (propertyName == "PSpecTestDate" || propertyName == "PFormDate")
            {
                MyAgeCalcs();
            }

            //规格为100×100×100或150×150×150时，劈裂抗拉强度(Mpa)=0.637×最大荷载(kN)×1000÷(长1×长2)
            //规格为Φ150×300、Φ100×200或Φ200×400时，劈裂抗拉强度(Mpa)=2×最大荷载(kN)×1000÷(π×长1×长2)
            if (propertyName == "PSpecSize" || propertyName == "PLimitLoad1" || propertyName == "PL1st1" || propertyName == "PL2nd1")
            {
                // Cube sizes use 0.637 × load × 1000 ÷ (L1 × L2). Example: 150×150×150 with 100 kN
                // gives 63700 ÷ 22500 = 2.831…, which DataConvert.RoundNumeric rounds to 2.83.
                // Size matching is an exact string comparison against the constants.
                if (PSpecSize == CONTENT_SPECSIZE1 || PSpecSize == CONTENT_SPECSIZE2)
                {
                    // A missing input or a zero length clears the strength instead of dividing by
                    // zero. The null then empties the group value through the averaging branch.
                    if (PLimitLoad1 == null || PL1st1 == null || PL2nd1 == null || PL1st1 == 0 || PL2nd1 == 0)
                    {
                        PSpliTensStrth1 = null;
                    }
                    else
                    {
                        PSpliTensStrth1 = DataConvert.RoundNumeric(GetSpliTensStrth1(PLimitLoad1.Value, PL1st1.Value, PL2nd1.Value), 2);
                    }
                }
                else if (PSpecSize == CONTENT_SPECSIZE3 || PSpecSize == CONTENT_SPECSIZE4 || PSpecSize == CONTENT_SPECSIZE5)
                {
                    // Cylinder sizes use 2 × load × 1000 ÷ (π × L1 × L2). Example: φ150×300 with
                    // 200 kN gives 400000 ÷ 141371.67 ≈ 2.829, rounded to 2.83.
                    if (PLimitLoad1 == null || PL1st1 == null || PL2nd1 == null || PL1st1 == 0 || PL2nd1 == 0)
                    {
                        PSpliTensStrth1 = null;
                    }
                    else
                    {
                        PSpliTensStrth1 = DataConvert.RoundNumeric(GetSpliTensStrth2(PLimitLoad1.Value, PL1st1.Value, PL2nd1.Value), 2);
                    }
                }
            }
            // Specimen 2 follows the same two formulas and the same null and zero rule as specimen
            // 1. When the size matches none of the five constants, including null, neither branch
            // runs and the previous strength stays.
            if (propertyName == "PSpecSize" || propertyName == "PLimitLoad2" || propertyName == "PL1st2" || propertyName == "PL2nd2")
            {
                if (PSpecSize == CONTENT_SPECSIZE1 || PSpecSize == CONTENT_SPECSIZE2)
                {
                    if (PLimitLoad2 == null || PL1st2 == null || PL2nd2 == null || PL1st2 == 0 || PL2nd2 == 0)
                    {
                        PSpliTensStrth2 = null;
                    }
                    else
                    {
                        PSpliTensStrth2 = DataConvert.RoundNumeric(GetSpliTensStrth1(PLimitLoad2.Value, PL1st2.Value, PL2nd2.Value), 2);
                    }
                }
                else if (PSpecSize == CONTENT_SPECSIZE3 || PSpecSize == CONTENT_SPECSIZE4 || PSpecSize == CONTENT_SPECSIZE5)
                {
                    if (PLimitLoad2 == null || PL1st2 == null || PL2nd2 == null || PL1st2 == 0 || PL2nd2 == 0)
                    {
                        PSpliTensStrth2 = null;
                    }
                    else
                    {
                        PSpliTensStrth2 = DataConvert.RoundNumeric(GetSpliTensStrth2(PLimitLoad2.Value, PL1st2.Value, PL2nd2.Value), 2);
                    }
                }
            }
            // Specimen 3 is handled exactly as specimens 1 and 2, using only its own load and
            // lengths.
            if (propertyName == "PSpecSize" || propertyName == "PLimitLoad3" || propertyName == "PL1st3" || propertyName == "PL2nd3")
            {
                if (PSpecSize == CONTENT_SPECSIZE1 || PSpecSize == CONTENT_SPECSIZE2)
                {
                    if (PLimitLoad3 == null || PL1st3 == null || PL2nd3 == null || PL1st3 == 0 || PL2nd3 == 0)
                    {
                        PSpliTensStrth3 = null;
                    }
                    else
                    {
                        PSpliTensStrth3 = DataConvert.RoundNumeric(GetSpliTensStrth1(PLimitLoad3.Value, PL1st3.Value, PL2nd3.Value), 2);
                    }
                }
                else if (PSpecSize == CONTENT_SPECSIZE3 || PSpecSize == CONTENT_SPECSIZE4 || PSpecSize == CONTENT_SPECSIZE5)
                {
                    if (PLimitLoad3 == null || PL1st3 == null || PL2nd3 == null || PL1st3 == 0 || PL2nd3 == 0)
                    {
                        PSpliTensStrth3 = null;
                    }
                    else
                    {
                        PSpliTensStrth3 = DataConvert.RoundNumeric(GetSpliTensStrth2(PLimitLoad3.Value, PL1st3.Value, PL2nd3.Value), 2);
                    }
                }
            }

            //平均值计算
            if (propertyName == "PSpliTensStrth1" || propertyName == "PSpliTensStrth2" || propertyName == "PSpliTensStrth3")
            {
                // The group value needs all three strengths. Otherwise both the value and the
                // label are cleared.
                if (PSpliTensStrth1 != null && PSpliTensStrth2 != null && PSpliTensStrth3 != null)
                {
                    decimal[] arrValue = new decimal[3] { PSpliTensStrth1.Value, PSpliTensStrth2.Value, PSpliTensStrth3.Value };
                    // After sorting, index 0 holds the minimum, 1 the median and 2 the maximum. So
                    // big is the gap above the median and small the gap below it.
                    Array.Sort(arrValue);
                    decimal big = arrValue[2] - arrValue[1];
                    decimal small = arrValue[1] - arrValue[0];
                    // The limit is 15% of the median, and the strict comparisons let a gap equal
                    // to the limit count as acceptable. Example: 2.80, 3.00, 3.60 gives big 0.60,
                    // small 0.20 and limit 0.45, so only the upper gap exceeds and the median 3.00
                    // is taken.
                    decimal minimum = arrValue[1] * 0.15M;
                    if (big > minimum)
                    {
                        if (small > minimum)
                        {
                            // With both gaps over the limit, the group gets no value and is
                            // labeled 无效.
                            PAvgSpliTensStrth = null;
                            PAvgCmprStrthProp = "无效";
                        }
                        else
                        {
                            // With exactly one gap over the limit, the median is used as it
                            // stands, with no further rounding.
                            PAvgSpliTensStrth = arrValue[1];
                            PAvgCmprStrthProp = "中值";
                        }
                    }
                    else
                    {
                        if (small > minimum)
                        {
                            PAvgSpliTensStrth = arrValue[1];
                            PAvgCmprStrthProp = "中值";
                        }
                        else
                        {
                            // With neither gap over the limit, the mean of all three is rounded to
                            // two digits. Example: 2.80, 2.90, 3.00 give limit 0.435 and gaps of
                            // 0.10, so the mean 2.90 is used.
                            PAvgSpliTensStrth = DataConvert.RoundNumeric((arrValue[0] + arrValue[1] + arrValue[2]) / 3, 2);
                            PAvgCmprStrthProp = "平均值";
                        }
                    }
                }
                else
                {
                    PAvgSpliTensStrth = null;
                    PAvgCmprStrthProp = null;
                }
            }

            // Runs at the end of every call, including each nested call made by the P setters
            // above. It can therefore fire several times for one edit.
            if (RefreshData != null)
            {
                RefreshData();
            }

        }

        /// <summary>
        /// 龄期计算
        /// </summary>
        private void MyAgeCalcs()
        {
            // Age is the whole number of days from forming to testing. TimeSpan.Days drops any
            // time-of-day remainder and is negative when the test date is earlier. Example: formed
            // on the 1st and tested on the 29th of the same month gives 28.
            if (PSpecTestDate.HasValue && PFormDate.HasValue)
            {
                TimeSpan timeSpan = PSpecTestDate.Value - PFormDate.Value;
                // A day count outside the range of short is cleared rather than stored.
                if (timeSpan.Days > short.MaxValue || timeSpan.Days < short.MinValue)
                {
                    PAge = null;
                }
                else
                {
                    PAge = timeSpan.Days;
                }
            }
            else
            {
                // If either date is missing, the age is cleared.
                PAge = null;
            }
        }

        /// <summary>
        /// 规格值长，宽，高设置
        /// </summary>
        public void SetValue()
        {
            // Writes default lengths from the size text: the first number becomes length 1 and the
            // second becomes length 2, for all three specimens. Each write goes through a P
            // setter, so strengths are recomputed per write. A null or unknown size matches no
            // case and leaves the lengths unchanged.
            switch (PSpecSize)
            {
                case CONTENT_SPECSIZE1:
                    // Order only affects intermediate results: right after PL1st1 is set, specimen
                    // 1 is computed with the old PL2nd1 until PL2nd1 is set below.
                    PL1st1 = 100;
                    PL1st2 = 100;
                    PL1st3 = 100;
                    PL2nd1 = 100;
                    PL2nd2 = 100;
                    PL2nd3 = 100;
                    break;
                case CONTENT_SPECSIZE2:
                    PL1st1 = 150;
                    PL1st2 = 150;
                    PL1st3 = 150;
                    PL2nd1 = 150;
                    PL2nd2 = 150;
                    PL2nd3 = 150;
                    break;
                case CONTENT_SPECSIZE3:
                    PL1st1 = 150;
                    PL1st2 = 150;
                    PL1st3 = 150;
                    // For φ150×300, length 1 is 150 and length 2 is 300, following the order of
                    // the numbers in the constant.
                    PL2nd1 = 300;
                    PL2nd2 = 300;
                    PL2nd3 = 300;
                    break;
                case CONTENT_SPECSIZE4:
                    PL1st1 = 100;
                    PL1st2 = 100;
                    PL1st3 = 100;
                    PL2nd1 = 200;
                    PL2nd2 = 200;
                    PL2nd3 = 200;
                    break;
                case CONTENT_SPECSIZE5:
                    PL1st1 = 200;
                    PL1st2 = 200;
                    PL1st3 = 200;
                    PL2nd1 = 400;
                    PL2nd2 = 400;
                    PL2nd3 = 400;
                    break;
            }
        }

        /// <summary>
        /// 劈裂抗拉强度计算 — 规格为100×100×100或150×150×150时
        /// </summary>
        System.Func<decimal, decimal, decimal, decimal> GetSpliTensStrth1 = (arg1, arg2, arg3) => { return (arg1 * (Decimal)1000.0 * 0.637M / (arg2 * arg3)); };

        /// <summary>
        /// 劈裂抗拉强度计算 — 规格为Φ150×300、Φ100×200或Φ200×400时
        /// </summary>
        System.Func<decimal, decimal, decimal, decimal> GetSpliTensStrth2 = (arg1, arg2, arg3) => { return (arg1 * (Decimal)1000.0 * (Decimal)2.0 / (Convert.ToDecimal(Math.PI) * arg2 * arg3)); };

        /// <summary>
        /// 判断空对象
        /// </summary>
        public bool IsNullObject()
        {
            // Returns false only when the position text is empty and all three loads are null; any
            // one of them being filled makes it true. Lengths, dates and strengths are not
            // checked.
            if (string.IsNullOrEmpty(PProjPos) && PLimitLoad1 == null && PLimitLoad2 == null && PLimitLoad3 == null)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
