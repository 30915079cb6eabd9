/*
 * Models three test records whose values are derived as their inputs change. Test022201Entry owns
 * three detail lists, and each row added through AddNewRow1, AddNewRow2 or AddNewRow3 gets the
 * entry's SetExpaRate as its callback. SetExpaRate combines the first row of each list into two
 * expansion rates and then their rounded average. Test022101DetailEntry3 computes two percentages
 * from combined mass, container mass and dry mass, then averages them in its own
 * OnValueChangedCals. Test020805DetailEntry_5 does no arithmetic itself and passes density changes
 * on to two delegates that its owner assigns.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test02
{
    #region 0.222.01 相对含水率
    /// <summary>
    /// 相对含水率 Entry
    /// </summary>
    [Serializable]
    public class Test022201Entry : BaseEntry
    {
        string _testserialid;
        /// <summary>
        /// 试验编号(黄土,轻土)
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        /// <summary>
        /// The plain ExpaRate properties write the same fields as the P-prefixed ones below, but
        /// without OnPropertyChanged; SetExpaRate always writes through the P versions.
        /// </summary>
        decimal? _exparate1;
        /// <summary>
        /// 膨胀率(%)(黄土,轻型击实)
        /// </summary>
        public decimal? ExpaRate1 { get { return _exparate1; } set { _exparate1 = value; } }

        decimal? _exparate2;
        /// <summary>
        /// 膨胀率(%)(黄土,重型击实)
        /// </summary>
        public decimal? ExpaRate2 { get { return _exparate2; } set { _exparate2 = value; } }

        /// <summary>
        /// Derived only by GetAvgExpaRate from the two rates, never from the detail rows directly.
        /// </summary>
        decimal? _avgexparate;
        /// <summary>
        /// 平均膨胀率(%)(黄土,轻土)
        /// </summary>
        public decimal? AvgExpaRate { get { return _avgexparate; } set { _avgexparate = value; } }

        /// <summary>
        /// 试验编号(黄土,轻土)
        /// </summary>
        public string PTestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        /// <summary>
        /// 膨胀率(%)(黄土,轻型击实)
        /// </summary>
        public decimal? PExpaRate1 { get { return _exparate1; } set { _exparate1 = value; OnPropertyChanged("PExpaRate1"); } }

        /// <summary>
        /// 膨胀率(%)(黄土,重型击实)
        /// </summary>
        public decimal? PExpaRate2 { get { return _exparate2; } set { _exparate2 = value; OnPropertyChanged("PExpaRate2"); } }

        /// <summary>
        /// 平均膨胀率(%)(黄土,轻土)
        /// </summary>
        public decimal? PAvgExpaRate { get { return _avgexparate; } set { _avgexparate = value; OnPropertyChanged("PAvgExpaRate"); } }


        /// <summary>
        /// SetExpaRate reads only element 0 of each of the three lists and indexes [0] with no
        /// count check, so each list must already hold a row when it runs.
        /// </summary>
        List<Test022201DetailEntry1> _detailList1;
        /// <summary>
        /// 大试筒(黄土)
        /// </summary>
        public List<Test022201DetailEntry1> DetailList1 { get { return _detailList1; } set { _detailList1 = value; } }

        List<Test022201DetailEntry2> _detailList2;
        /// <summary>
        /// 环刀(高*直径)(黄土)
        /// </summary>
        public List<Test022201DetailEntry2> DetailList2 { get { return _detailList2; } set { _detailList2 = value; } }

        List<Test022201DetailEntry3> _detailList3;
        /// <summary>
        /// 轻土(黄土)
        /// </summary>
        public List<Test022201DetailEntry3> DetailList3 { get { return _detailList3; } set { _detailList3 = value; } }

        /// <summary>
        /// Computes a × (100 + w) / b − 100 with arguments (a, w, b); e.g. a = 1.80, w = 10, b =
        /// 1.65 gives 198 / 1.65 − 100 = 20.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetExpaRate = (arg1, arg2, arg3) => { return arg1 * (100 + arg2) / arg3 - 100; };

        /// <summary>
        /// All three lists start empty; rows must come from AddNewRow1–3 to be wired to
        /// SetExpaRate.
        /// </summary>
        public Test022201Entry()
        {
            _detailList1 = new List<Test022201DetailEntry1>();
            _detailList2 = new List<Test022201DetailEntry2>();
            _detailList3 = new List<Test022201DetailEntry3>();
        }

        /// <summary>
        /// Receives property names from the detail rows through their SetExpaRate delegate: names
        /// ending in 1 drive PExpaRate1, names ending in 2 drive PExpaRate2, and any other name is
        /// ignored.
        /// </summary>
        public void SetExpaRate(string propertyName)
        {
            if (propertyName == "PdStack1" || propertyName == "Pw1")
            {
                // Takes a from list 1, w from list 3 and the divisor from list 2. Any null input
                // or a zero divisor clears PExpaRate1 instead of keeping an outdated rate;
                // otherwise the rate is rounded to 0 decimals.
                if (DetailList1[0].PdStack1 != null && DetailList2[0].PdStack1 != null && DetailList3[0].Pw1 != null && DetailList2[0].PdStack1 != 0)
                {
                    this.PExpaRate1 = Utlity.DataConvert.RoundNumeric(GetExpaRate(DetailList1[0].PdStack1.Value, DetailList3[0].Pw1.Value, DetailList2[0].PdStack1.Value), 0);
                }
                else
                {
                    this.PExpaRate1 = null;
                }

                // The average is refreshed after every change to either rate, including when the
                // rate was just cleared to null.
                GetAvgExpaRate();
            }

            if (propertyName == "PdStack2" || propertyName == "Pw2")
            {
                // Same rule as the first rate, applied to the second set of values from each
                // list's first row.
                if (DetailList1[0].PdStack2 != null && DetailList2[0].PdStack2 != null && DetailList3[0].Pw2 != null && DetailList2[0].PdStack2 != 0)
                {
                    this.PExpaRate2 = Utlity.DataConvert.RoundNumeric(GetExpaRate(DetailList1[0].PdStack2.Value, DetailList3[0].Pw2.Value, DetailList2[0].PdStack2.Value), 0);
                }
                else
                {
                    this.PExpaRate2 = null;
                }

                GetAvgExpaRate();
            }
        }

        /// <summary>
        /// 获取平均膨胀率
        /// </summary>
        private void GetAvgExpaRate()
        {
            // Both rates are passed to GetAve as nullable values; a null result clears the stored
            // average, and otherwise it is rounded to 0 decimals like the rates.
            var avg = Utlity.TestCalculate.GetAve(new List<decimal?> { this.PExpaRate1, this.PExpaRate2 });
            if (avg == null)
            {
                PAvgExpaRate = null;
            }
            else
            {
                PAvgExpaRate = Utlity.DataConvert.RoundNumeric(avg.Value, 0);
            }
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow1()
        {
            // Each AddNewRow method silently adds nothing once its list has MAX_DETAIL rows.
            if (DetailList1.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022201DetailEntry1 detailEntry = new Test022201DetailEntry1();
            // Hooks the new row to this entry's SetExpaRate before adding it, so edits in the row
            // reach the rate calculation; a row put in the list any other way is not hooked.
            detailEntry.SetExpaRate += new Test022201DetailEntry1.Test022201SetExpaRate(SetExpaRate);
            DetailList1.Add(detailEntry);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow2()
        {
            if (DetailList2.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022201DetailEntry2 detailEntry = new Test022201DetailEntry2();
            // Same wiring as AddNewRow1, for the second list.
            detailEntry.SetExpaRate += new Test022201DetailEntry2.Test022201SetExpaRate(SetExpaRate);
            DetailList2.Add(detailEntry);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow3()
        {
            if (DetailList3.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022201DetailEntry3 detailEntry = new Test022201DetailEntry3();
            // Same wiring as AddNewRow1, for the third list.
            detailEntry.SetExpaRate += new Test022201DetailEntry3.Test022201SetExpaRate(SetExpaRate);
            DetailList3.Add(detailEntry);
        }


    }

    #endregion

    #region 0.221.01 相对含水率（大试筒吸水率）
    /// <summary>
    /// 相对含水率（大试筒吸水率）试验（3-3）
    /// </summary>
    [Serializable]
    public class Test022101DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// The plain properties write the fields without notification; the P-prefixed properties
        /// below write the same fields and call OnPropertyChanged, and OnValueChangedCals compares
        /// against those P names.
        /// </summary>
        decimal? _msmpl1;
        /// <summary>
        /// 干土重1(g)(大试筒吸水率)
        /// </summary>
        public decimal? mSmpl1 { get { return _msmpl1; } set { _msmpl1 = value; } }

        decimal? _mlightsubsbeaker1;
        /// <summary>
        /// 轻液土干土重+杯重1(g)(大试筒吸水率)
        /// </summary>
        public decimal? mLightSubsBeaker1 { get { return _mlightsubsbeaker1; } set { _mlightsubsbeaker1 = value; } }

        decimal? _mbeaker1;
        /// <summary>
        /// 杯重1(g)(大试筒吸水率)
        /// </summary>
        public decimal? mBeaker1 { get { return _mbeaker1; } set { _mbeaker1 = value; } }

        decimal? _lightsubscont1;
        /// <summary>
        /// 轻液土：ωsl1(%)(大试筒吸水率)
        /// </summary>
        public decimal? LightSubsCont1 { get { return _lightsubscont1; } set { _lightsubscont1 = value; } }

        decimal? _msmpl2;
        /// <summary>
        /// 干土重2(g)(大试筒吸水率)
        /// </summary>
        public decimal? mSmpl2 { get { return _msmpl2; } set { _msmpl2 = value; } }

        decimal? _mlightsubsbeaker2;
        /// <summary>
        /// 轻液土干土重+杯重2(g)(大试筒吸水率)
        /// </summary>
        public decimal? mLightSubsBeaker2 { get { return _mlightsubsbeaker2; } set { _mlightsubsbeaker2 = value; } }

        decimal? _mbeaker2;
        /// <summary>
        /// 杯重2(g)(大试筒吸水率)
        /// </summary>
        public decimal? mBeaker2 { get { return _mbeaker2; } set { _mbeaker2 = value; } }

        decimal? _lightsubscont2;
        /// <summary>
        /// 轻液土：ωsl2(%)(大试筒吸水率)
        /// </summary>
        public decimal? LightSubsCont2 { get { return _lightsubscont2; } set { _lightsubscont2 = value; } }

        decimal? _avglightsubscont;
        /// <summary>
        /// 轻液土：ωsl(%)(大试筒吸水率)
        /// </summary>
        public decimal? AvgLightSubsCont { get { return _avglightsubscont; } set { _avglightsubscont = value; } }

        /// <summary>
        /// Each percentage is recomputed only when one of its own three inputs changes, and the
        /// average only when either percentage name arrives.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PmLightSubsBeaker1" || propertyName == "PmBeaker1" || propertyName == "PmSmpl1")
            {
                // A missing input or a zero dry mass clears the percentage; otherwise the result
                // is rounded to 1 decimal.
                if (PmLightSubsBeaker1 != null && PmBeaker1 != null && PmSmpl1 != null && PmSmpl1 != 0)
                {
                    // GetLightSubsCont takes (combined mass, container mass, dry mass) and returns
                    // (a − b) × 100 / c; e.g. 62.5, 12.5, 200 gives 50 × 100 / 200 = 25.0.
                    this.PLightSubsCont1 = Utlity.DataConvert.RoundNumeric(GetLightSubsCont(PmLightSubsBeaker1.Value, PmBeaker1.Value, PmSmpl1.Value), 1);
                }
                else
                {
                    PLightSubsCont1 = null;
                }
            }

            if (propertyName == "PmLightSubsBeaker2" || propertyName == "PmBeaker2" || propertyName == "PmSmpl2")
            {
                if (PmLightSubsBeaker2 != null && PmBeaker2 != null && PmSmpl2 != null && PmSmpl2 != 0)
                {
                    this.PLightSubsCont2 = Utlity.DataConvert.RoundNumeric(GetLightSubsCont(PmLightSubsBeaker2.Value, PmBeaker2.Value, PmSmpl2.Value), 1);
                }
                else
                {
                    PLightSubsCont2 = null;
                }
            }
            // Matches the names the PLightSubsCont setters pass to OnPropertyChanged, including
            // the assignments made just above.
            if (propertyName == "PLightSubsCont1" || propertyName == "PLightSubsCont2")
            {
                // A null from GetAve clears the average; otherwise it is rounded to 1 decimal, the
                // same precision as the two readings.
                var datavalue = Utlity.TestCalculate.GetAve(new List<decimal?> { PLightSubsCont1, PLightSubsCont2 });
                if (datavalue == null)
                {
                    PAvgLightSubsCont = null;
                }
                else
                {
                    PAvgLightSubsCont = Utlity.DataConvert.RoundNumeric(datavalue.Value, 1);
                }
            }
        }

        /// <summary>
        /// 干土重1(g)(大试筒吸水率)
        /// </summary>
        public decimal? PmSmpl1 { get { return _msmpl1; } set { _msmpl1 = value; OnPropertyChanged("PmSmpl1"); } }

        /// <summary>
        /// 轻液土干土重+杯重1(g)(大试筒吸水率)
        /// </summary>
        public decimal? PmLightSubsBeaker1 { get { return _mlightsubsbeaker1; } set { _mlightsubsbeaker1 = value; OnPropertyChanged("PmLightSubsBeaker1"); } }

        /// <summary>
        /// 杯重1(g)(大试筒吸水率)
        /// </summary>
        public decimal? PmBeaker1 { get { return _mbeaker1; } set { _mbeaker1 = value; OnPropertyChanged("PmBeaker1"); } }

        /// <summary>
        /// 轻液土：ωsl1(%)(大试筒吸水率)
        /// </summary>
        public decimal? PLightSubsCont1 { get { return _lightsubscont1; } set { _lightsubscont1 = value; OnPropertyChanged("PLightSubsCont1"); } }

        /// <summary>
        /// 干土重2(g)(大试筒吸水率)
        /// </summary>
        public decimal? PmSmpl2 { get { return _msmpl2; } set { _msmpl2 = value; OnPropertyChanged("PmSmpl2"); } }

        /// <summary>
        /// 轻液土干土重+杯重2(g)(大试筒吸水率)
        /// </summary>
        public decimal? PmLightSubsBeaker2 { get { return _mlightsubsbeaker2; } set { _mlightsubsbeaker2 = value; OnPropertyChanged("PmLightSubsBeaker2"); } }

        /// <summary>
        /// 杯重2(g)(大试筒吸水率)
        /// </summary>
        public decimal? PmBeaker2 { get { return _mbeaker2; } set { _mbeaker2 = value; OnPropertyChanged("PmBeaker2"); } }

        /// <summary>
        /// 轻液土：ωsl2(%)(大试筒吸水率)
        /// </summary>
        public decimal? PLightSubsCont2 { get { return _lightsubscont2; } set { _lightsubscont2 = value; OnPropertyChanged("PLightSubsCont2"); } }

        /// <summary>
        /// 轻液土：ωsl(%)(大试筒吸水率)
        /// </summary>
        public decimal? PAvgLightSubsCont { get { return _avglightsubscont; } set { _avglightsubscont = value; OnPropertyChanged("PAvgLightSubsCont"); } }

        /// <summary>
        /// ωsl(%)(大试筒吸水率)计算
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetLightSubsCont = (arg1, arg2, arg3) => { return (arg1 - arg2) * 100 / arg3; };

    }

    #endregion

    #region 0.208.05 压实度（灌砂筒2/2）

    /// <summary>
    /// Unlike the other classes, every property here notifies under its own plain name, and
    /// OnValueChangedCals forwards those names to two delegates instead of computing anything.
    /// </summary>
    [Serializable]
    public class Test020805DetailEntry_5 : BaseEntry
    {
        decimal? _daprt1;
        /// <summary>
        /// 试坑土的干密度1(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? dAprt1 { get { return _daprt1; } set { _daprt1 = value; OnPropertyChanged("dAprt1"); } }

        decimal? _dbulk1;
        /// <summary>
        /// 标准砂的密度1(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? dBulk1 { get { return _dbulk1; } set { _dbulk1 = value; OnPropertyChanged("dBulk1"); } }

        decimal? _vvvibrate1;
        /// <summary>
        /// 振动最大干密度1(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? VvVibrate1 { get { return _vvvibrate1; } set { _vvvibrate1 = value; OnPropertyChanged("VvVibrate1"); } }

        decimal? _vvtamp1;
        /// <summary>
        /// 最大干密度1(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? VvTamp1 { get { return _vvtamp1; } set { _vvtamp1 = value; OnPropertyChanged("VvTamp1"); } }

        decimal? _daprt2;
        /// <summary>
        /// 试坑土的干密度2(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? dAprt2 { get { return _daprt2; } set { _daprt2 = value; OnPropertyChanged("dAprt2"); } }

        decimal? _dbulk2;
        /// <summary>
        /// 标准砂的密度2(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? dBulk2 { get { return _dbulk2; } set { _dbulk2 = value; OnPropertyChanged("dBulk2"); } }

        decimal? _vvvibrate2;
        /// <summary>
        /// 振动最大干密度2(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? VvVibrate2 { get { return _vvvibrate2; } set { _vvvibrate2 = value; OnPropertyChanged("VvVibrate2"); } }

        decimal? _vvtamp2;
        /// <summary>
        /// 最大干密度2(g/cm³)(压实度（灌砂筒2/2）)
        /// </summary>
        public decimal? VvTamp2 { get { return _vvtamp2; } set { _vvtamp2 = value; OnPropertyChanged("VvTamp2"); } }

        /// <summary>
        /// myCals receives the whole row so the owner can read all four density values; GetAvg
        /// receives only the changed property name.
        /// </summary>
        public delegate void Test020805EntryValueChanged(Test020805DetailEntry_5 entry);
        public delegate void Test020805GetAvg(string PropertyName);

        public Test020805EntryValueChanged myCals;
        public Test020805GetAvg GetAvg;

        /// <summary>
        /// Neither delegate is checked for null before it is invoked, so both must be assigned
        /// before any density or maximum-density property is set.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "dAprt1" || PropertyName == "dBulk1" || PropertyName == "dAprt2" || PropertyName == "dBulk2")
            {
                // Passes this row for a dAprt or dBulk change of either reading.
                myCals(this);
            }
            if (PropertyName == "VvVibrate1" || PropertyName == "VvVibrate2" || PropertyName == "VvTamp1" || PropertyName == "VvTamp2")
            {
                // Passes only the name for a change to either vibrated or tamped maximum density.
                GetAvg(PropertyName);
            }
        }
    }
    #endregion
}
