/*
 * Holds one row of detail results for a dynamic test in nullable fields, and keeps the computed
 * columns in step as the inputs change. Each field has two properties: a plain one that only
 * stores the value, and a P-prefixed one that stores it and then calls OnValueChangedCals with its
 * own name. OnValueChangedCals picks the rule tied to that name and recomputes one derived value.
 * It writes the result through another P-prefixed property, so a change flows from raw readings to
 * per-set results, then to averages, then to the final index. Each call, nested or not, ends by
 * invoking RefreshData when it is set, and CheckIsNull reports whether no input holds data.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 通用动态试验 详细参数表 (T_Spec_Dynamic_Detail)
    /// </summary>
    [Serializable]
    public class Test051201DetailEntry : BaseEntry
    {
        #region Model
        /// <summary>
        /// Backing fields shared by both property sets; the suffixes 1, 2 and 3 mark three parallel
        /// sets of readings, each set yielding its own derived value that then feeds a three-way
        /// average.
        /// </summary>
        System.Nullable<int> _specgroupid;
        string _projpos;
        DateTime? _formdate;
        DateTime? _spectestdate;
        int? _age;
        decimal? _times;
        decimal? _f0_1;
        decimal? _fn1;
        decimal? _reladynae1;
        decimal? _f0_2;
        decimal? _fn2;
        decimal? _reladynae2;
        decimal? _f0_3;
        decimal? _fn3;
        decimal? _reladynae3;
        decimal? _avgreladynae;
        decimal? _m0_1;
        decimal? _mn1;
        decimal? _mdiffpct1;
        decimal? _m0_2;
        decimal? _mn2;
        decimal? _mdiffpct2;
        decimal? _m0_3;
        decimal? _mn3;
        decimal? _mdiffpct3;
        decimal? _mdiffavgpct;
        decimal? _indexreladura;
        /// <summary>
        /// 组ID
        /// </summary>		
        public System.Nullable<int> SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }
        /// <summary>
        /// 工程部位
        /// </summary>		
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        /// <summary>
        /// 开模日期
        /// </summary>		
        public DateTime? FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }
        /// <summary>
        /// 试验日期
        /// </summary>		
        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; }
        }
        /// <summary>
        /// 试件龄期
        /// </summary>		
        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }
        /// <summary>
        /// 每周波加载次数
        /// </summary>		
        public decimal? Times
        {
            get { return _times; }
            set { _times = value; }
        }
        /// <summary>
        /// 动态应变（微应变）
        /// </summary>		
        public decimal? f0_1
        {
            get { return _f0_1; }
            set { _f0_1 = value; }
        }
        /// <summary>
        /// 动态模量(MPA)
        /// </summary>		
        public decimal? fn1
        {
            get { return _fn1; }
            set { _fn1 = value; }
        }
        /// <summary>
        /// 相对动弹性模量（%）
        /// </summary>		
        public decimal? RelaDynaE1
        {
            get { return _reladynae1; }
            // Writing through a plain property stores the value without any recalculation, so
            // AvgRelaDynaE and IndexRelaDura keep whatever they held; only PRelaDynaE1 starts the
            // cascade.
            set { _reladynae1 = value; }
        }
        /// <summary>
        /// 动态应变（微应变）
        /// </summary>		
        public decimal? f0_2
        {
            get { return _f0_2; }
            set { _f0_2 = value; }
        }
        /// <summary>
        /// 动态模量(MPA)
        /// </summary>		
        public decimal? fn2
        {
            get { return _fn2; }
            set { _fn2 = value; }
        }
        /// <summary>
        /// 相对动弹性模量（%）
        /// </summary>		
        public decimal? RelaDynaE2
        {
            get { return _reladynae2; }
            set { _reladynae2 = value; }
        }
        /// <summary>
        /// 动态应变（微应变）
        /// </summary>		
        public decimal? f0_3
        {
            get { return _f0_3; }
            set { _f0_3 = value; }
        }
        /// <summary>
        /// 动态模量(MPA)
        /// </summary>		
        public decimal? fn3
        {
            get { return _fn3; }
            set { _fn3 = value; }
        }
        /// <summary>
        /// 相对动弹性模量（%）
        /// </summary>		
        public decimal? RelaDynaE3
        {
            get { return _reladynae3; }
            set { _reladynae3 = value; }
        }
        /// <summary>
        /// 平均相对动弹性模量（%）
        /// </summary>		
        public decimal? AvgRelaDynaE
        {
            get { return _avgreladynae; }
            set { _avgreladynae = value; }
        }
        /// <summary>
        /// 加载初始时轴向应变（微应变）
        /// </summary>		
        public decimal? m0_1
        {
            get { return _m0_1; }
            set { _m0_1 = value; }
        }
        /// <summary>
        /// 加载N周波后轴向应变（微应变）
        /// </summary>		
        public decimal? mn1
        {
            get { return _mn1; }
            set { _mn1 = value; }
        }
        /// <summary>
        /// 应变增长(%)
        /// </summary>		
        public decimal? mDiffPct1
        {
            get { return _mdiffpct1; }
            set { _mdiffpct1 = value; }
        }
        /// <summary>
        /// 加载初始时轴向应变（微应变）
        /// </summary>		
        public decimal? m0_2
        {
            get { return _m0_2; }
            set { _m0_2 = value; }
        }
        /// <summary>
        /// 加载N周波后轴向应变（微应变）
        /// </summary>		
        public decimal? mn2
        {
            get { return _mn2; }
            set { _mn2 = value; }
        }
        /// <summary>
        /// 应变增长(%)
        /// </summary>		
        public decimal? mDiffPct2
        {
            get { return _mdiffpct2; }
            set { _mdiffpct2 = value; }
        }
        /// <summary>
        /// 加载初始时轴向应变（微应变）
        /// </summary>		
        public decimal? m0_3
        {
            get { return _m0_3; }
            set { _m0_3 = value; }
        }
        /// <summary>
        /// 加载N周波后轴向应变（微应变）
        /// </summary>		
        public decimal? mn3
        {
            get { return _mn3; }
            set { _mn3 = value; }
        }
        /// <summary>
        /// 应变增长(%)
        /// </summary>		
        public decimal? mDiffPct3
        {
            get { return _mdiffpct3; }
            set { _mdiffpct3 = value; }
        }
        /// <summary>
        /// 应变增长平均值(%)
        /// </summary>		
        public decimal? mDiffAvgPct
        {
            get { return _mdiffavgpct; }
            set { _mdiffavgpct = value; }
        }
        /// <summary>
        /// 动态劣化指数（%）
        /// </summary>		
        public decimal? IndexRelaDura
        {
            get { return _indexreladura; }
            set { _indexreladura = value; }
        }
        #endregion Model

        /// <summary>
        /// The P-prefixed properties read and write the same fields as the plain ones above, so a
        /// value written either way is seen through both; only writes through these run
        /// OnValueChangedCals.
        /// </summary>
        public System.Nullable<int> PSpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                // No rule in OnValueChangedCals matches this name, so the call only reaches the
                // base handler and RefreshData.
                OnValueChangedCals("PSpecGroupID");
            }
        }
        public string PProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                OnValueChangedCals("PProjPos");
            }
        }
        public DateTime? PFormDate
        {
            get { return _formdate; }
            set
            {
                _formdate = value;
                // Changing either date makes OnValueChangedCals recompute PAge through MyAgeCalcs.
                OnValueChangedCals("PFormDate");
            }
        }
        public DateTime? PSpecTestDate
        {
            get { return _spectestdate; }
            set
            {
                _spectestdate = value;
                OnValueChangedCals("PSpecTestDate");
            }
        }
        public int? PAge
        {
            get { return _age; }
            set
            {
                _age = value;
                // No rule matches PAge, so a write here, including one from MyAgeCalcs, ends the
                // cascade after the base handler and RefreshData.
                OnValueChangedCals("PAge");
            }
        }
        public decimal? PTimes
        {
            get { return _times; }
            set
            {
                _times = value;
                OnValueChangedCals("PTimes");
            }
        }
        public decimal? Pf0_1
        {
            get { return _f0_1; }
            set
            {
                _f0_1 = value;
                // The name passed must equal the string tested in OnValueChangedCals; if they
                // differ, PRelaDynaE1 is silently not recomputed.
                OnValueChangedCals("Pf0_1");
            }
        }
        public decimal? Pfn1
        {
            get { return _fn1; }
            set
            {
                _fn1 = value;
                OnValueChangedCals("Pfn1");
            }
        }
        public decimal? PRelaDynaE1
        {
            get { return _reladynae1; }
            set
            {
                _reladynae1 = value;
                // A write here, whether from the Pfn1/Pf0_1 rule or from a caller, makes
                // OnValueChangedCals recompute PAvgRelaDynaE.
                OnValueChangedCals("PRelaDynaE1");
            }
        }
        public decimal? Pf0_2
        {
            get { return _f0_2; }
            set
            {
                _f0_2 = value;
                OnValueChangedCals("Pf0_2");
            }
        }
        public decimal? Pfn2
        {
            get { return _fn2; }
            set
            {
                _fn2 = value;
                OnValueChangedCals("Pfn2");
            }
        }
        public decimal? PRelaDynaE2
        {
            get { return _reladynae2; }
            set
            {
                _reladynae2 = value;
                OnValueChangedCals("PRelaDynaE2");
            }
        }
        public decimal? Pf0_3
        {
            get { return _f0_3; }
            set
            {
                _f0_3 = value;
                OnValueChangedCals("Pf0_3");
            }
        }
        public decimal? Pfn3
        {
            get { return _fn3; }
            set
            {
                _fn3 = value;
                OnValueChangedCals("Pfn3");
            }
        }
        public decimal? PRelaDynaE3
        {
            get { return _reladynae3; }
            set
            {
                _reladynae3 = value;
                OnValueChangedCals("PRelaDynaE3");
            }
        }
        public decimal? PAvgRelaDynaE
        {
            get { return _avgreladynae; }
            set
            {
                _avgreladynae = value;
                // A change to the average makes OnValueChangedCals recompute PIndexRelaDura,
                // together with PTimes.
                OnValueChangedCals("PAvgRelaDynaE");
            }
        }
        public decimal? Pm0_1
        {
            get { return _m0_1; }
            set
            {
                _m0_1 = value;
                OnValueChangedCals("Pm0_1");
            }
        }
        public decimal? Pmn1
        {
            get { return _mn1; }
            set
            {
                _mn1 = value;
                OnValueChangedCals("Pmn1");
            }
        }
        public decimal? PmDiffPct1
        {
            get { return _mdiffpct1; }
            set
            {
                _mdiffpct1 = value;
                OnValueChangedCals("PmDiffPct1");
            }
        }
        public decimal? Pm0_2
        {
            get { return _m0_2; }
            set
            {
                _m0_2 = value;
                OnValueChangedCals("Pm0_2");
            }
        }
        public decimal? Pmn2
        {
            get { return _mn2; }
            set
            {
                _mn2 = value;
                OnValueChangedCals("Pmn2");
            }
        }
        public decimal? PmDiffPct2
        {
            get { return _mdiffpct2; }
            set
            {
                _mdiffpct2 = value;
                OnValueChangedCals("PmDiffPct2");
            }
        }
        public decimal? Pm0_3
        {
            get { return _m0_3; }
            set
            {
                _m0_3 = value;
                OnValueChangedCals("Pm0_3");
            }
        }
        public decimal? Pmn3
        {
            get { return _mn3; }
            set
            {
                _mn3 = value;
                OnValueChangedCals("Pmn3");
            }
        }
        public decimal? PmDiffPct3
        {
            get { return _mdiffpct3; }
            set
            {
                _mdiffpct3 = value;
                OnValueChangedCals("PmDiffPct3");
            }
        }
        public decimal? PmDiffAvgPct
        {
            get { return _mdiffavgpct; }
            set
            {
                _mdiffavgpct = value;
                OnValueChangedCals("PmDiffAvgPct");
            }
        }
        public decimal? PIndexRelaDura
        {
            get { return _indexreladura; }
            set
            {
                _indexreladura = value;
                // PIndexRelaDura ends the chain: its name matches no rule, so no further value is
                // derived.
                OnValueChangedCals("PIndexRelaDura");
            }
        }

        /// <summary>
        /// Recomputes derived values from the name of the property just written. The names in the
        /// conditions do not overlap, so at most one rule runs per call. That rule's write through
        /// a P-prefixed setter calls this method again, one level deeper. Setting Pfn1 with all
        /// other inputs present runs four nested calls: Pfn1, PRelaDynaE1, PAvgRelaDynaE,
        /// PIndexRelaDura. RefreshData then fires four times, innermost first. The chain never
        /// writes back to an earlier name, which is what stops the recursion. A new rule that did
        /// write back would recurse until the stack overflows.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handler runs first on every call, including the nested calls made by the
            // cascade.
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PSpecTestDate" || propertyName == "PFormDate")
            {
                MyAgeCalcs();
            }

            if (propertyName == "Pfn1" || propertyName == "Pf0_1")
            {
                // The divisor Pf0_1 must be non-null and non-zero; otherwise the result is cleared
                // rather than left stale.
                if (Pfn1 != null && (Pf0_1 != null && Pf0_1 != 0))
                {
                    // Arguments go as (fn, f0), giving fn²·100/f0²: fn = 90 and f0 = 100 give
                    // 8100·100/10000 = 81 before RoundNumeric. Very large inputs can make the
                    // decimal products throw OverflowException.
                    PRelaDynaE1 = Utlity.DataConvert.RoundNumeric(GetRelaDynaE(Pfn1.Value, Pf0_1.Value), 1);
                }
                else
                {
                    // Clearing also runs through the setter, so a null here clears PAvgRelaDynaE
                    // and then PIndexRelaDura in turn.
                    PRelaDynaE1 = null;
                }
            }

            if (propertyName == "Pfn2" || propertyName == "Pf0_2")
            {
                if (Pfn2 != null && (Pf0_2 != null && Pf0_2 != 0))
                {
                    PRelaDynaE2 = Utlity.DataConvert.RoundNumeric(GetRelaDynaE(Pfn2.Value, Pf0_2.Value), 1);
                }
                else
                {
                    PRelaDynaE2 = null;
                }
            }


            if (propertyName == "Pfn3" || propertyName == "Pf0_3")
            {
                // Same rule as set 1: a missing or zero Pf0_3 clears PRelaDynaE3.
                if (Pfn3 != null && Pf0_3 != null && Pf0_3 != 0)
                {
                    PRelaDynaE3 = Utlity.DataConvert.RoundNumeric(GetRelaDynaE(Pfn3.Value, Pf0_3.Value), 1);
                }
                else
                {
                    PRelaDynaE3 = null;
                }
            }
            if (propertyName == "PRelaDynaE1" || propertyName == "PRelaDynaE2" || propertyName == "PRelaDynaE3")
            {
                // The average is only produced when all three sets are present; any missing one
                // makes it null rather than averaging fewer values.
                if (PRelaDynaE1 != null && PRelaDynaE2 != null && PRelaDynaE3 != null)
                {
                    PAvgRelaDynaE = Utlity.DataConvert.RoundNumeric(GetAvg3(PRelaDynaE1.Value, PRelaDynaE2.Value, PRelaDynaE3.Value), 1);
                }
                else
                {
                    PAvgRelaDynaE = null;
                }
            }

            if (propertyName == "Pm0_1" || propertyName == "Pmn1")
            {
                // The divisor here is the initial value Pm0_1, so it is the one checked for zero.
                if (Pm0_1 != null && (Pmn1 != null && 0 != Pm0_1))
                {
                    // The result is (m0 − mn)·100/m0: m0 = 500 and mn = 450 give 10. An mn larger
                    // than m0 gives a negative value, such as mn = 550 giving −10.
                    PmDiffPct1 = Utlity.DataConvert.RoundNumeric(GetmDiffPct(Pm0_1.Value, Pmn1.Value), 1);
                }
                else
                {
                    PmDiffPct1 = null;
                }
            }

            if (propertyName == "Pm0_2" || propertyName == "Pmn2")
            {
                if (Pm0_2 != null && (Pmn2 != null && 0 != Pm0_2))
                {
                    PmDiffPct2 = Utlity.DataConvert.RoundNumeric(GetmDiffPct(Pm0_2.Value, Pmn2.Value), 1);
                }
                else
                {
                    PmDiffPct2 = null;
                }
            }

            if (propertyName == "Pm0_3" || propertyName == "Pmn3")
            {
                if (Pm0_3 != null && (Pmn3 != null && 0 != Pm0_3))
                {
                    PmDiffPct3 = Utlity.DataConvert.RoundNumeric(GetmDiffPct(Pm0_3.Value, Pmn3.Value), 1);
                }
                else
                {
                    PmDiffPct3 = null;
                }
            }
            if (propertyName == "PmDiffPct1" || propertyName == "PmDiffPct2" || propertyName == "PmDiffPct3")
            {
                // As with PAvgRelaDynaE, all three per-set results must be present or the average
                // is cleared.
                if (PmDiffPct1 != null && PmDiffPct2 != null && PmDiffPct3 != null)
                {
                    PmDiffAvgPct = Utlity.DataConvert.RoundNumeric(GetAvg3(PmDiffPct1.Value, PmDiffPct2.Value, PmDiffPct3.Value), 1);
                }
                else
                {
                    PmDiffAvgPct = null;
                }
            }
            // The index depends on a raw input, PTimes, and a derived one, PAvgRelaDynaE. A change
            // to either recomputes it.
            if (propertyName == "PTimes" || propertyName == "PAvgRelaDynaE")
            {
                if (PTimes != null && PAvgRelaDynaE != null)
                {
                    // GetmKn gives PTimes·PAvgRelaDynaE/300: PTimes = 150 and PAvgRelaDynaE = 80
                    // give 40, and PTimes = 300 leaves the average unchanged.
                    PIndexRelaDura = Utlity.DataConvert.RoundNumeric(GetmKn(PTimes.Value, PAvgRelaDynaE.Value), 1);
                }
                else
                {
                    PIndexRelaDura = null;
                }
            }

            // RefreshData is checked for null because it may be left unset; when set, it fires
            // once per call of this method, including each nested call.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Derives PAge as whole days from PFormDate to PSpecTestDate, or clears it when either
        /// date is missing. It writes through PAge, so the change reaches the base handler and
        /// RefreshData.
        /// </summary>
        private void MyAgeCalcs()
        {

            if (PSpecTestDate != null && PFormDate != null)
            {
                // Subtracting the two DateTime values gives a TimeSpan whose Days part drops
                // partial days: 10:00 on one day to 08:00 on the next is 22 hours, so Days is 0. A
                // test date earlier than the form date gives a negative count.
                TimeSpan span = (TimeSpan)(PSpecTestDate.Value - PFormDate.Value);
                // Day counts outside the short range are treated as invalid and clear the age
                // instead of storing them.
                if (span.Days > short.MaxValue || span.Days < short.MinValue)
                    PAge = null;
                else
                    PAge = span.Days;
            }
            else
            {
                PAge = null;
            }
        }

        /// <summary>
        /// Returns true only when every listed input is null and PProjPos is null or empty. The
        /// dates, PAge, PSpecGroupID and all derived values are not checked, so a row holding only
        /// dates still counts as empty.
        /// </summary>
        public bool CheckIsNull()
        {
            if (PTimes == null &&
                Pf0_1 == null &&
                Pf0_2 == null &&
                Pf0_3 == null &&
                Pfn1 == null &&
                Pfn2 == null &&
                Pfn3 == null &&
                Pm0_1 == null &&
                Pm0_2 == null &&
                Pm0_3 == null &&
                Pmn1 == null &&
                Pmn2 == null &&
                Pmn3 == null &&
                string.IsNullOrEmpty(PProjPos))
                return true;
            return false;
        }

        /// <summary>
        /// Instance delegate fields hold the formulas, and OnValueChangedCals invokes them. This
        /// one returns arg1²·100/arg2², with the caller passing fn first and f0 second. It does no
        /// zero check of its own, so the caller must keep arg2 non-zero or get a
        /// DivideByZeroException.
        /// </summary>
        Func<decimal, decimal, decimal> GetRelaDynaE = (arg1, arg2) =>
        {
            return arg1 * arg1 * 100 / (arg2 * arg2);
        };

        /// <summary>
        /// Returns the percentage change from arg1 to arg2 relative to arg1, positive when arg2 is
        /// smaller. The caller must keep arg1 non-zero.
        /// </summary>
        Func<decimal, decimal, decimal> GetmDiffPct = (arg1, arg2) =>
        {
            return (arg1 - arg2) * 100 / arg1;
        };

        /// <summary>
        /// Plain mean of exactly three values with no rounding; for example 81, 79 and 80 give 80.
        /// Callers round the result themselves.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetAvg3 = (arg1, arg2, arg3) =>
        {
            return (arg1 + arg2 + arg3) / 3;
        };

        /// <summary>
        /// Scales the second argument by the first over 300; no division by a variable, so no zero
        /// check is needed.
        /// </summary>
        Func<decimal, decimal, decimal> GetmKn = (arg1, arg2) =>
        {
            return arg1 * arg2 / 300;
        };
    }
}
