/*
 * Holds one row of a three-specimen concrete beam test: cross-section sizes, paired load and
 * dial-gauge readings, and per-specimen and combined moduli, and recomputes derived values as
 * inputs change. Each backing field is exposed twice: a plain property that only stores, and a
 * P-prefixed property that stores and then calls OnValueChangedCals with its own name. That method
 * dispatches on the name and writes further P properties, so one edit cascades: size → b and h → J
 * → Ef → average, with the specimen age filled from the two dates. SetCoefValue must run before
 * the length setters, because they read the dValue fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 混凝土抗压强度
    /// </summary>
    [Serializable]
    public class Test051101DetailEntry : BaseEntry
    {
        /// <summary>
        /// Specimen sizes accepted by SetCoefValue; both 150 sizes share one cross-section, so only
        /// the first two figures affect the numbers.
        /// </summary>
        public const string SIZE100 = "100×100×400";
        public const string SIZE150_600 = "150×150×600";
        public const string SIZE150_550 = "150×150×550";

        /// <summary>
        /// Labels written to PAvgCmprStrthProp to record which rule produced PAvgEf: the mean of
        /// all three, the middle value, or no result.
        /// </summary>
        public const string AVG = "平均值";
        public const string MID = "中值";
        public const string NULLVAL = "无效";

        /// <summary>
        /// Section width, height and J chosen by SetCoefValue from PSpecSize and later copied into
        /// each specimen by SetLenValue or SetInitLenValue.
        /// </summary>
        private Decimal? dValue1;
        private Decimal? dValue2;
        private Decimal? dValue3;

        /// <summary>
        /// Every backing field from here on is shared by a plain property and a P-prefixed one;
        /// plain setters are for loading values without recalculation, P setters trigger the
        /// cascade in OnValueChangedCals.
        /// </summary>
        private Int32? _specgroupid;
        /// <summary>
        /// 规格组
        /// </summary>
        public Int32? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        private string _projpos;
        /// <summary>
        /// 部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        private DateTime? _formdate;
        /// <summary>
        /// 制模日期
        /// </summary>
        public DateTime? FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }

        private DateTime? _spectestdate;
        /// <summary>
        /// 试件检测日期
        /// </summary>
        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; }
        }

        private Int32? _age;
        /// <summary>
        /// 试件龄期
        /// </summary>
        public Int32? Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// Specimen 1 group: b1 and h1 give J1 = b1·h1³/12, and J1 with the two loads and two
        /// dial-gauge readings gives Ef1; the _2 and _3 fields repeat the same pattern for
        /// specimens 2 and 3.
        /// </summary>
        private Decimal? _b1;
        ///<summary>
        /// b1
        ///</summary>
        public Decimal? b1
        {
            get { return _b1; }
            set { _b1 = value; }
        }

        private Decimal? _h1;
        ///<summary>
        /// h1
        ///</summary>
        public Decimal? h1
        {
            get { return _h1; }
            set { _h1 = value; }
        }

        private Decimal? _j1;
        ///<summary>
        /// J1
        ///</summary>
        public Decimal? J1
        {
            get { return _j1; }
            set { _j1 = value; }
        }

        private Decimal? _f0_1;
        ///<summary>
        /// F0_1
        ///</summary>
        public Decimal? F0_1
        {
            get { return _f0_1; }
            set { _f0_1 = value; }
        }

        private Decimal? _f05_1;
        ///<summary>
        /// F0.5_1
        ///</summary>
        public Decimal? F05_1
        {
            get { return _f05_1; }
            set { _f05_1 = value; }
        }

        private Decimal? _dialgauge0_1;
        ///<summary>
        /// DialGauge0_1
        ///</summary>
        public Decimal? DialGauge0_1
        {
            get { return _dialgauge0_1; }
            set { _dialgauge0_1 = value; }
        }

        private Decimal? _dialgauge05_1;
        ///<summary>
        /// DialGauge0.5_1
        ///</summary>
        public Decimal? DialGauge05_1
        {
            get { return _dialgauge05_1; }
            set { _dialgauge05_1 = value; }
        }

        /// <summary>
        /// Derived value; a P-side change to any of its five inputs overwrites it, and it becomes
        /// null when any input is missing.
        /// </summary>
        private Decimal? _ef1;
        ///<summary>
        /// Ef1
        ///</summary>
        public Decimal? Ef1
        {
            get { return _ef1; }
            set { _ef1 = value; }
        }

        private Decimal? _b2;
        ///<summary>
        /// b2
        ///</summary>
        public Decimal? b2
        {
            get { return _b2; }
            set { _b2 = value; }
        }

        private Decimal? _h2;
        ///<summary>
        /// h2
        ///</summary>
        public Decimal? h2
        {
            get { return _h2; }
            set { _h2 = value; }
        }

        private Decimal? _j2;
        ///<summary>
        /// J2
        ///</summary>
        public Decimal? J2
        {
            get { return _j2; }
            set { _j2 = value; }
        }

        private Decimal? _f0_2;
        ///<summary>
        /// F0_2
        ///</summary>
        public Decimal? F0_2
        {
            get { return _f0_2; }
            set { _f0_2 = value; }
        }

        private Decimal? _f05_2;
        ///<summary>
        /// F0.5_2
        ///</summary>
        public Decimal? F05_2
        {
            get { return _f05_2; }
            set { _f05_2 = value; }
        }

        private Decimal? _dialgauge0_2;
        ///<summary>
        /// DialGauge0_2
        ///</summary>
        public Decimal? DialGauge0_2
        {
            get { return _dialgauge0_2; }
            set { _dialgauge0_2 = value; }
        }

        private Decimal? _dialgauge05_2;
        ///<summary>
        /// DialGauge0.5_2
        ///</summary>
        public Decimal? DialGauge05_2
        {
            get { return _dialgauge05_2; }
            set { _dialgauge05_2 = value; }
        }

        private Decimal? _ef2;
        ///<summary>
        /// Ef2
        ///</summary>
        public Decimal? Ef2
        {
            get { return _ef2; }
            set { _ef2 = value; }
        }

        private Decimal? _b3;
        ///<summary>
        /// b3
        ///</summary>
        public Decimal? b3
        {
            get { return _b3; }
            set { _b3 = value; }
        }

        private Decimal? _h3;
        ///<summary>
        /// h3
        ///</summary>
        public Decimal? h3
        {
            get { return _h3; }
            set { _h3 = value; }
        }

        private Decimal? _j3;
        ///<summary>
        /// J3
        ///</summary>
        public Decimal? J3
        {
            get { return _j3; }
            set { _j3 = value; }
        }

        private Decimal? _f0_3;
        ///<summary>
        /// F0_3
        ///</summary>
        public Decimal? F0_3
        {
            get { return _f0_3; }
            set { _f0_3 = value; }
        }

        private Decimal? _f05_3;
        ///<summary>
        /// F0.5_3
        ///</summary>
        public Decimal? F05_3
        {
            get { return _f05_3; }
            set { _f05_3 = value; }
        }

        private Decimal? _dialgauge0_3;
        ///<summary>
        /// DialGauge0_3
        ///</summary>
        public Decimal? DialGauge0_3
        {
            get { return _dialgauge0_3; }
            set { _dialgauge0_3 = value; }
        }

        private Decimal? _dialgauge05_3;
        ///<summary>
        /// DialGauge0.5_3
        ///</summary>
        public Decimal? DialGauge05_3
        {
            get { return _dialgauge05_3; }
            set { _dialgauge05_3 = value; }
        }

        private Decimal? _ef3;
        ///<summary>
        /// Ef3
        ///</summary>
        public Decimal? Ef3
        {
            get { return _ef3; }
            set { _ef3 = value; }
        }

        /// <summary>
        /// Combined result of the three Ef values after the 15% outlier rule; null when any Ef is
        /// missing or when both extremes are rejected.
        /// </summary>
        private Decimal? _avgef;
        /// <summary>
        /// 平均抗压强度
        /// </summary>
        public Decimal? AvgEf
        {
            get { return _avgef; }
            set { _avgef = value; }
        }

        /// <summary>
        /// One of AVG, MID or NULLVAL when all three Ef values exist, otherwise null.
        /// </summary>
        private string _avgcmprstrthprop;
        /// <summary>
        /// 平均抗压强度属性
        /// </summary>
        public string AvgCmprStrthProp
        {
            get { return _avgcmprstrthprop; }
            set { _avgcmprstrthprop = value; }
        }

        /// <summary>
        /// 规格组
        /// </summary>
        public Int32? PSpecGroupID
        {
            get { return _specgroupid; }
            // The string passed here must match the literal tested in OnValueChangedCals exactly,
            // or the dependent values will not update.
            set { _specgroupid = value; OnValueChangedCals("PSpecGroupID"); }
        }

        /// <summary>
        /// 部位
        /// </summary>
        public string PProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnValueChangedCals("PProjPos"); }
        }

        /// <summary>
        /// 制模日期
        /// </summary>
        public DateTime? PFormDate
        {
            get { return _formdate; }
            set { _formdate = value; OnValueChangedCals("PFormDate"); }
        }

        /// <summary>
        /// 试件检测日期
        /// </summary>
        public DateTime? PSpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; OnValueChangedCals("PSpecTestDate"); }
        }

        /// <summary>
        /// 试件龄期
        /// </summary>
        public Int32? PAge
        {
            get { return _age; }
            set { _age = value; OnValueChangedCals("PAge"); }
        }

        ///<summary>
        /// b1
        ///</summary>
        public Decimal? Pb1
        {
            get { return _b1; }
            set { _b1 = value; OnValueChangedCals("Pb1"); }
        }

        ///<summary>
        /// h1
        ///</summary>
        public Decimal? Ph1
        {
            get { return _h1; }
            set { _h1 = value; OnValueChangedCals("Ph1"); }
        }

        ///<summary>
        /// J1
        ///</summary>
        public Decimal? PJ1
        {
            get { return _j1; }
            set { _j1 = value; OnValueChangedCals("PJ1"); }
        }

        ///<summary>
        /// F0_1
        ///</summary>
        public Decimal? PF0_1
        {
            get { return _f0_1; }
            set { _f0_1 = value; OnValueChangedCals("PF0_1"); }
        }

        ///<summary>
        /// F0.5_1
        ///</summary>
        public Decimal? PF05_1
        {
            get { return _f05_1; }
            set { _f05_1 = value; OnValueChangedCals("PF05_1"); }
        }

        ///<summary>
        /// DialGauge0_1
        ///</summary>
        public Decimal? PDialGauge0_1
        {
            get { return _dialgauge0_1; }
            set { _dialgauge0_1 = value; OnValueChangedCals("PDialGauge0_1"); }
        }

        ///<summary>
        /// DialGauge0.5_1
        ///</summary>
        public Decimal? PDialGauge05_1
        {
            get { return _dialgauge05_1; }
            set { _dialgauge05_1 = value; OnValueChangedCals("PDialGauge05_1"); }
        }

        ///<summary>
        /// Ef1
        ///</summary>
        public Decimal? PEf1
        {
            get { return _ef1; }
            set { _ef1 = value; OnValueChangedCals("PEf1"); }
        }

        ///<summary>
        /// b2
        ///</summary>
        public Decimal? Pb2
        {
            get { return _b2; }
            set { _b2 = value; OnValueChangedCals("Pb2"); }
        }

        ///<summary>
        /// h2
        ///</summary>
        public Decimal? Ph2
        {
            get { return _h2; }
            set { _h2 = value; OnValueChangedCals("Ph2"); }
        }

        ///<summary>
        /// J2
        ///</summary>
        public Decimal? PJ2
        {
            get { return _j2; }
            set { _j2 = value; OnValueChangedCals("PJ2"); }
        }

        ///<summary>
        /// F0_2
        ///</summary>
        public Decimal? PF0_2
        {
            get { return _f0_2; }
            set { _f0_2 = value; OnValueChangedCals("PF0_2"); }
        }

        ///<summary>
        /// F0.5_2
        ///</summary>
        public Decimal? PF05_2
        {
            get { return _f05_2; }
            set { _f05_2 = value; OnValueChangedCals("PF05_2"); }
        }

        ///<summary>
        /// DialGauge0_2
        ///</summary>
        public Decimal? PDialGauge0_2
        {
            get { return _dialgauge0_2; }
            set { _dialgauge0_2 = value; OnValueChangedCals("PDialGauge0_2"); }
        }

        ///<summary>
        /// DialGauge0.5_2
        ///</summary>
        public Decimal? PDialGauge05_2
        {
            get { return _dialgauge05_2; }
            set { _dialgauge05_2 = value; OnValueChangedCals("PDialGauge05_2"); }
        }

        ///<summary>
        /// Ef2
        ///</summary>
        public Decimal? PEf2
        {
            get { return _ef2; }
            set { _ef2 = value; OnValueChangedCals("PEf2"); }
        }

        ///<summary>
        /// b3
        ///</summary>
        public Decimal? Pb3
        {
            get { return _b3; }
            set { _b3 = value; OnValueChangedCals("Pb3"); }
        }

        ///<summary>
        /// h3
        ///</summary>
        public Decimal? Ph3
        {
            get { return _h3; }
            set { _h3 = value; OnValueChangedCals("Ph3"); }
        }

        ///<summary>
        /// J3
        ///</summary>
        public Decimal? PJ3
        {
            get { return _j3; }
            set { _j3 = value; OnValueChangedCals("PJ3"); }
        }

        ///<summary>
        /// F0_3
        ///</summary>
        public Decimal? PF0_3
        {
            get { return _f0_3; }
            set { _f0_3 = value; OnValueChangedCals("PF0_3"); }
        }

        ///<summary>
        /// F0.5_3
        ///</summary>
        public Decimal? PF05_3
        {
            get { return _f05_3; }
            set { _f05_3 = value; OnValueChangedCals("PF05_3"); }
        }

        ///<summary>
        /// DialGauge0_3
        ///</summary>
        public Decimal? PDialGauge0_3
        {
            get { return _dialgauge0_3; }
            set { _dialgauge0_3 = value; OnValueChangedCals("PDialGauge0_3"); }
        }

        ///<summary>
        /// DialGauge0.5_3
        ///</summary>
        public Decimal? PDialGauge05_3
        {
            get { return _dialgauge05_3; }
            set { _dialgauge05_3 = value; OnValueChangedCals("PDialGauge05_3"); }
        }

        ///<summary>
        /// Ef3
        ///</summary>
        public Decimal? PEf3
        {
            get { return _ef3; }
            set { _ef3 = value; OnValueChangedCals("PEf3"); }
        }

        /// <summary>
        /// 平均抗压强度
        /// </summary>
        public Decimal? PAvgEf
        {
            get { return _avgef; }
            set { _avgef = value; OnValueChangedCals("PAvgEf"); }
        }

        /// <summary>
        /// 平均抗压强度属性
        /// </summary>
        public string PAvgCmprStrthProp
        {
            get { return _avgcmprstrthprop; }
            set { _avgcmprstrthprop = value; OnValueChangedCals("PAvgCmprStrthProp"); }
        }

        /// <summary>
        /// Compared by exact string match against the SIZE constants, so any other text leaves the
        /// section values unchanged.
        /// </summary>
        private string _specsize;
        /// <summary>
        /// 试件尺寸
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; }
        }

        /// <summary>
        /// 试件尺寸
        /// </summary>
        public string PSpecSize
        {
            get { return _specsize; }
            // Changing the size through this setter rewrites all three specimens' b, h and J via
            // SetDetailData.
            set { _specsize = value; OnValueChangedCals("PSpecSize"); }
        }

        /// <summary>
        /// Runs once per P-setter write and again for each P property it writes itself, so the
        /// checks below follow the dependency order size → b/h → J → Ef → average. Each block reads
        /// the current P values rather than a parameter, so the result is the same whichever input
        /// of a group changed.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs first, before any dependent value changes.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PSpecSize")
            {
                SetDetailData();
            }

            if (propertyName == "PSpecTestDate" || propertyName == "PFormDate")
            {
                // PAge itself goes through a P setter, so it re-enters this method, which only
                // reaches the base call and RefreshData for that name.
                MyAgeCalcs();
            }

            if (propertyName == "Pb1" || propertyName == "Ph1")
            {
                // Either dimension changing recomputes J for the same specimen; the new PJ1 then
                // re-enters this method and updates Ef1.
                SetJValue1();
            }

            if (propertyName == "Pb2" || propertyName == "Ph2")
            {
                SetJValue2();
            }

            if (propertyName == "Pb3" || propertyName == "Ph3")
            {
                SetJValue3();
            }

            #region 抗压强度计算相关

            // Any of the five Ef inputs for specimen 1 recomputes Ef1; writing PEf1 re-enters this
            // method and reaches the average block below.
            if (propertyName == "PF05_1" || propertyName == "PF0_1" || propertyName == "PJ1" || propertyName == "PDialGauge05_1" || propertyName == "PDialGauge0_1")
            {
                // Argument order matters: the upper load and gauge come first, then the lower
                // ones, so the load difference is F0.5 minus F0.
                Decimal? dResult = CmprStrthCalc(PF05_1, PF0_1, PJ1, PDialGauge05_1, PDialGauge0_1);

                if (dResult.HasValue)
                {
                    // Each specimen's modulus (MPa, loads in N) is stored rounded to 100 MPa before
                    // it takes part in the outlier rule.
                    PEf1 = DataConvert.RoundNumInt(dResult.Value, 2);
                }
                else
                {
                    // A missing or zero-divisor input clears the stored modulus, which in turn
                    // clears the average.
                    PEf1 = null;
                }
            }

            if (propertyName == "PF05_2" || propertyName == "PF0_2" || propertyName == "PJ2" || propertyName == "PDialGauge05_2" || propertyName == "PDialGauge0_2")
            {
                Decimal? dResult = CmprStrthCalc(PF05_2, PF0_2, PJ2, PDialGauge05_2, PDialGauge0_2);

                if (dResult.HasValue)
                {
                    PEf2 = DataConvert.RoundNumInt(dResult.Value, 2);
                }
                else
                {
                    PEf2 = null;
                }
            }

            if (propertyName == "PF05_3" || propertyName == "PF0_3" || propertyName == "PJ3" || propertyName == "PDialGauge05_3" || propertyName == "PDialGauge0_3")
            {
                Decimal? dResult = CmprStrthCalc(PF05_3, PF0_3, PJ3, PDialGauge05_3, PDialGauge0_3);

                if (dResult.HasValue)
                {
                    PEf3 = DataConvert.RoundNumInt(dResult.Value, 2);
                }
                else
                {
                    PEf3 = null;
                }
            }

            // Combined result needs all three moduli. Sorted ascending, the middle value is the
            // reference; an extreme more than 15% of it away is dropped. Example: 30000, 32000,
            // 38000 → limit 4800; 2000 stays, 6000 is dropped, so two remain and the middle 32000
            // is used with MID.
            if (propertyName == "PEf1" || propertyName == "PEf2" || propertyName == "PEf3")
            {
                if (PEf1.HasValue && PEf2.HasValue && PEf3.HasValue)
                {
                    List<decimal> list = new List<decimal>();
                    list.Add(PEf1.Value);
                    list.Add(PEf2.Value);
                    list.Add(PEf3.Value);

                    // Sorting a copy leaves PEf1..PEf3 untouched; only the list's length matters
                    // afterwards.
                    List<decimal> lisOrdered = list.OrderBy(o => o).ToList();
                    // The middle value is taken before any removal, so both extremes are tested
                    // against the same reference.
                    decimal dCompare = lisOrdered[1];

                    // The lowest value is tested first; removing it shifts the list but the
                    // highest stays at the last index.
                    if (Math.Abs(lisOrdered[0] - dCompare) > dCompare * 0.15M)
                    {
                        lisOrdered.RemoveAt(0);
                    }

                    // Uses Count - 1 instead of 2 because the list may already have shrunk to two
                    // items.
                    if (Math.Abs(lisOrdered[lisOrdered.Count - 1] - dCompare) > dCompare * 0.15M)
                    {
                        lisOrdered.RemoveAt(lisOrdered.Count - 1);
                    }

                    // Three left means neither extreme was rejected; two means exactly one was;
                    // one means both were.
                    if (lisOrdered.Count == 3)
                    {
                        // Averages the original fields, which are the same three values as the
                        // list, e.g. 30000, 31000, 32000 → 31000 before rounding.
                        PAvgEf = DataConvert.RoundNumInt(GetAvg3(PEf1.Value, PEf2.Value, PEf3.Value), 2);
                        PAvgCmprStrthProp = AVG;
                    }
                    else if (lisOrdered.Count == 2)
                    {
                        // With one extreme rejected, the middle value alone becomes the result,
                        // not the mean of the two kept.
                        PAvgEf = DataConvert.RoundNumInt(dCompare, 2);
                        PAvgCmprStrthProp = MID;
                    }
                    else
                    {
                        // Both extremes outside 15% of the middle gives no valid result; the label
                        // records this instead of leaving it null.
                        PAvgEf = null;
                        PAvgCmprStrthProp = NULLVAL;
                    }
                }
                else
                {
                    // Any missing modulus clears both the result and its label, distinguishing it
                    // from the NULLVAL case.
                    PAvgEf = null;
                    PAvgCmprStrthProp = null;
                }
            }

            #endregion

            // Raised at the end of every call, including nested re-entries, so a single size
            // change can raise it many times.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Age in whole days from form date to test date; TimeSpan.Days truncates, so 27 days and
        /// 20 hours gives 27, and a test date before the form date gives a negative age.
        /// </summary>
        private void MyAgeCalcs()
        {
            if (PSpecTestDate.HasValue && PFormDate.HasValue)
            {
                TimeSpan nres = PSpecTestDate.Value - PFormDate.Value;

                // Results outside the 16-bit signed range become null instead of being stored.
                if (nres.Days > 32767 || nres.Days < -32768)
                {
                    PAge = null;
                }
                else
                {
                    PAge = nres.Days;
                }
            }
            else
            {
                PAge = null;
            }
        }

        /// <summary>
        /// 设置明细的连带项值
        /// </summary>
        public void SetDetailData()
        {
            // SetCoefValue must come first; SetLenValue then cascades through the P setters, and
            // SetAreaValue recomputes all three J values once both b and h hold their final
            // values.
            SetCoefValue();
            SetLenValue();
            SetAreaValue();
        }

        /// <summary>
        /// 设置初始明细的连带项值
        /// </summary>
        public void SetInitDetailData()
        {
            // Uses plain setters only, so no cascade runs and RefreshData is not raised; J is
            // taken directly from dValue3 rather than computed.
            SetCoefValue();
            SetInitLenValue();
        }

        private void SetCoefValue()
        {
            // An unmatched or null size leaves dValue1..dValue3 as they were, so callers reuse the
            // previous size's values, or nulls if none was ever set.
            switch (PSpecSize)
            {
                case SIZE100:
                    dValue1 = 100;
                    dValue2 = 100;
                    // Preset J = b·h³/12 as a whole number: 100·100³/12 = 8333333.33…, and for 150
                    // it is 150⁴/12 = 42187500.
                    dValue3 = 8333333;
                    break;
                case SIZE150_600:
                case SIZE150_550:
                    dValue1 = 150;
                    dValue2 = 150;
                    dValue3 = 42187500;
                    break;
            }
        }

        private void SetLenValue()
        {
            // Each write re-enters OnValueChangedCals and recomputes that specimen's J; after Pb1
            // it briefly uses the old Ph1 until Ph1 is written.
            Pb1 = dValue1;
            Ph1 = dValue2;

            Pb2 = dValue1;
            Ph2 = dValue2;

            Pb3 = dValue1;
            Ph3 = dValue2;
        }

        private void SetInitLenValue()
        {
            // Plain setters: values are stored without recomputing J or Ef and without raising
            // RefreshData.
            b1 = dValue1;
            h1 = dValue2;
            J1 = dValue3;

            b2 = dValue1;
            h2 = dValue2;
            J2 = dValue3;

            b3 = dValue1;
            h3 = dValue2;
            J3 = dValue3;
        }

        private void SetAreaValue()
        {
            // Recomputes each specimen's J from the current b and h through the P setters,
            // cascading into Ef and the average.
            SetJValue1();
            SetJValue2();
            SetJValue3();
        }

        private void SetJValue1()
        {
            // For b = 100 and h = 100 GetJ gives 8333333.33…, which is rounded by
            // DataConvert.RoundNumeric before being stored in PJ1.
            Decimal? dResult = CommonCalc(Pb1, Ph1);

            if (dResult.HasValue)
            {
                PJ1 = DataConvert.RoundNumeric(dResult.Value, 0);
            }
            else
            {
                PJ1 = null;
            }
        }

        private void SetJValue2()
        {
            Decimal? dResult = CommonCalc(Pb2, Ph2);

            if (dResult.HasValue)
            {
                PJ2 = DataConvert.RoundNumeric(dResult.Value, 0);
            }
            else
            {
                PJ2 = null;
            }
        }

        private void SetJValue3()
        {
            Decimal? dResult = CommonCalc(Pb3, Ph3);

            if (dResult.HasValue)
            {
                PJ3 = DataConvert.RoundNumeric(dResult.Value, 0);
            }
            else
            {
                PJ3 = null;
            }
        }

        /// <summary>
        /// Returns null unless both dimensions are present; GetJ treats the second argument as the
        /// height, so the order b then h matters.
        /// </summary>
        private Decimal? CommonCalc(Decimal? d1, Decimal? d2)
        {
            if (d1.HasValue && d2.HasValue)
            {
                return GetJ(d1.Value, d2.Value);
            }

            return null;
        }

        /// <summary>
        /// d1 and d2 are the upper and lower loads, d3 is J, and d4 and d5 are the matching
        /// dial-gauge readings; any null input returns null.
        /// </summary>
        private Decimal? CmprStrthCalc(Decimal? d1, Decimal? d2, Decimal? d3, Decimal? d4, Decimal? d5)
        {
            // The zero checks keep decimal division from throwing DivideByZeroException when J is
            // zero or the two gauge readings are equal.
            if (d1.HasValue && d2.HasValue && d3.HasValue && d4.HasValue && d5.HasValue && (d4 - d5) != 0 && d3 != 0)
            {
                // Beam form E = 23·ΔF·L³ / (1296·J·Δδ) with span L = 450. Example: ΔF = 9000, J =
                // 8333333, Δδ = 0.05 → 9000·23·91125000 / (1296·8333333·0.05) ≈ 34931. The gauge
                // difference is taken as absolute; the load difference keeps its sign.
                return (d1 - d2) * 23 * 450 * 450 * 450 / (1296 * d3 * Math.Abs(d4.Value - d5.Value));
            }

            return null;
        }

        /// <summary>
        /// 判断该行是否为空行
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // A row counts as empty when all twelve load and gauge readings are null and the
            // position is null or empty; sizes, J, dates and moduli are ignored, so a row holding
            // only default dimensions still counts as empty.
            if (PDialGauge0_1 == null && PDialGauge0_2 == null && PDialGauge0_3 == null &&
                PDialGauge05_1 == null && PDialGauge05_2 == null && PDialGauge05_3 == null &&
                PF0_1 == null && PF0_2 == null && PF0_3 == null &&
                PF05_1 == null && PF05_2 == null && PF05_3 == null &&
                string.IsNullOrEmpty(PProjPos))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// J = b·h³/12 with the first argument as width and the second as height.
        /// </summary>
        private Func<Decimal, Decimal, Decimal> GetJ = (arg1, arg2) => { return arg1 * arg2 * arg2 * arg2 / 12; };
        private Func<Decimal, Decimal, Decimal> GetAvg = (arg1, arg2) => { return (arg1 + arg2) / 2; };
        /// <summary>
        /// Plain mean of three values, with no rounding; callers round the result.
        /// </summary>
        private Func<Decimal, Decimal, Decimal, Decimal> GetAvg3 = (arg1, arg2, arg3) => { return (arg1 + arg2 + arg3) / 3; };
    }
}
