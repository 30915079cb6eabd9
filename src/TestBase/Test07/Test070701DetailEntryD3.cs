/*
 * Holds one group of modulus test results: a header with mix, molding and design inputs plus up to
 * 13 rows of type Test070701DetailEntryD4. It evaluates the rows' PRc values into max, min, mean,
 * standard deviation, coefficient of variation, R0.95 and a required value built from design
 * strength and road grade. AddNewRow creates each row, hands it the same RefreshData callback and
 * subscribes this header's AutoAssess to it, so a row can trigger the evaluation. Setters for
 * serial id, group number and specimen type push those values down into the rows. P-prefixed
 * properties share backing fields with the plain ones, and several of them route through
 * OnDetailPropertyChanged, which raises change events, recomputes CalcRd and refreshes the
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 模量设计值
    /// </summary>
    [Serializable]
    public class Test070701DetailEntryD3 : BaseEntry
    {
        /// <summary>
        /// 变异系数判断依据
        /// </summary>
        public const string MSG1 = "试验结果的变异系数大于规范规定值，请增加试件数量并另做新试验。";
        /// <summary>
        /// Messages comparing the mean with Rd/(1-ZaCv), the value held in CalcRd, where Cv is
        /// taken as a percentage.
        /// </summary>
        public const string MSG2 = "R(平均)≥ Rd/(1-ZaCv)，符合设计要求。";
        /// <summary>
        /// ShowMsg2 returns MSG3 when the mean is below CalcRd.
        /// </summary>
        public const string MSG3 = "R(平均)＜ Rd/(1-ZaCv)，不符合设计要求。";
        /// <summary>
        /// 保证率系数Za 推荐值
        /// </summary>
        public const decimal ZA_OTHERS = 1.282M;
        /// <summary>
        /// Through DicRoadZa, ZA_ADVANCED goes with the highway/first-class grade and ZA_OTHERS
        /// with other roads. GetRC95 uses a fixed 1.645 of its own.
        /// </summary>
        public const decimal ZA_ADVANCED = 1.645M;
        /// <summary>
        /// 公路等级
        /// </summary>
        public const string ROADGRADE_OTHERS = "其他公路";
        /// <summary>
        /// These two strings are the only keys of DicRoadZa, so RoadGrade must match one of them
        /// exactly for CalcRd to get a value.
        /// </summary>
        public const string ROADGRADE_ADVANCED = "高速公路、一级公路";
        /// <summary>
        /// 试件规格
        /// </summary>
        public const string SPECTYPE_B = "大试件";
        /// <summary>
        /// Specimen type strings serve as switch labels in ShowMsg1 and as keys of DicSpecTypeD.
        /// Any other text gets no Cv limit in ShowMsg1.
        /// </summary>
        public const string SPECTYPE_N = "中试件";
        public const string SPECTYPE_S = "小试件";
        /// <summary>
        /// Integer constants paired with the large, medium and small specimen types in
        /// DicSpecTypeD.
        /// </summary>
        public const int D_B = 150;
        public const int D_N = 100;
        public const int D_S = 50;


        /// <summary>
        /// Built on the first read of DicRoadZa and cached in a static field, so every instance
        /// shares one dictionary.
        /// </summary>
        private static Dictionary<string, decimal> dicRoadZa;
        public static Dictionary<string, decimal> DicRoadZa
        {
            get
            {
                if (dicRoadZa == null)
                {
                    dicRoadZa = new Dictionary<string, decimal>();
                    dicRoadZa.Add(ROADGRADE_ADVANCED, Test070701DetailEntryD3.ZA_ADVANCED);
                    dicRoadZa.Add(ROADGRADE_OTHERS, Test070701DetailEntryD3.ZA_OTHERS);
                }
                return dicRoadZa;
            }
        }

        /// <summary>
        /// Same lazy static pattern: maps each specimen type string to its integer constant.
        /// </summary>
        private static Dictionary<string, int> dicSpecTypeD;
        public static Dictionary<string, int> DicSpecTypeD
        {
            get
            {
                if (dicSpecTypeD == null)
                {
                    dicSpecTypeD = new Dictionary<string, int>();
                    dicSpecTypeD.Add(SPECTYPE_B, D_B);
                    dicSpecTypeD.Add(SPECTYPE_N, D_N);
                    dicSpecTypeD.Add(SPECTYPE_S, D_S);
                }
                return dicSpecTypeD;
            }
        }

        /// <summary>
        /// 成型方法
        /// </summary>
        private static List<string> moldMethodList;

        /// <summary>
        /// Molding method choices, built once. The list holds a blank first entry ahead of the
        /// three method names, and every caller gets the same list instance.
        /// </summary>
        public static List<string> MoldMethodList
        {
            get
            {
                if (moldMethodList == null)
                {
                    moldMethodList = new List<string>();
                    moldMethodList.Add(string.Empty);
                    moldMethodList.Add("静力压实法");
                    moldMethodList.Add("击实法");
                    moldMethodList.Add("振动压实法");
                }
                return moldMethodList;
            }
        }

        /// <summary>
        /// Kept out of serialization, like the events below, so delegates and their targets are not
        /// written out with the entry.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        /// <summary>
        /// 计算变异系数
        /// </summary>
        /// <param name="s"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        Func<decimal, decimal, decimal> GetCv = (arg1, arg2) =>
        {
            // Returns s over mean as a percentage: s 0.5 and mean 5 give 10. AutoCv checks for a
            // zero mean before calling this.
            return arg1 / arg2 * (decimal)100;
        };

        /// <summary>
        /// 计算 R0.95K
        /// </summary>
        /// <param name="avg"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        Func<decimal, decimal, decimal> GetRC95 = (arg1, arg2) =>
        {
            // Mean minus 1.645 times s: mean 5.0 and s 0.5 give 4.1775, which AutoRc095 rounds to
            // 4.2. The factor does not change with road grade.
            return arg1 - 1.645M * arg2;
        };

        /// <summary>
        /// 计算设计抗压模量R
        /// </summary>
        /// <param name="designStrth"></param>
        /// <param name="cv"></param>
        /// <param name="roadGrade"></param>
        /// <returns></returns>
        Func<decimal, decimal, string, decimal?> GetCalcRd = (arg1, arg2, arg3) =>
        {
            // An empty or unmatched road grade gives null, so CalcRd stays empty until RoadGrade
            // equals a DicRoadZa key.
            if (string.IsNullOrEmpty(arg3) || !Test070701DetailEntryD3.DicRoadZa.Keys.Contains(arg3))
            {
                return null;
            }
            decimal proofValue = Test070701DetailEntryD3.DicRoadZa[arg3];
            // Returns null when Za times Cv is exactly 1; otherwise divides below.
            if (proofValue * arg2 == 1M)
            {
                return null;
            }
            // Cv is a percentage, so it is divided by 100. Example: design 3.0, Cv 10 and the
            // advanced grade give 3.0 / (1 - 0.1645) ≈ 3.5907, which AutoCalcRd rounds to 3.6.
            return arg1 / (1M - proofValue * arg2 / (decimal)100);
        };

        private string _testserialid;
        private int _testdata3id;
        /// <summary>
        /// Event subscribers are marked so they are not serialized with the entry.
        /// </summary>
        [field: NonSerialized]
        public event Test070701EntrySetDec CvChanged;
        [field: NonSerialized]
        public event Test070701EntrySetDec AvgRcChanged;

        /// <summary>
        /// Starts with an empty row list, so setters that loop over rows work before any row is
        /// added.
        /// </summary>
        public Test070701DetailEntryD3()
        {
            this.detailEntry = new List<Test070701DetailEntryD4>();
        }

        /// <summary>
        /// Setting the serial id copies it only into rows whose id is null or empty; rows that
        /// already have one keep it. PTestSerialID writes the same field without touching the rows.
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
                this.InitDetailTestSerialID();
            }
        }

        public int TestData3ID
        {
            get
            {
                return this._testdata3id;
            }
            set
            {
                this._testdata3id = value;
            }
        }

        /// <summary>
        /// Setting the group number overwrites it on every row, and a null value is copied as well.
        /// </summary>
        private int? _groupserial;
        public int? GroupSerial
        {
            get
            {
                return this._groupserial;
            }
            set
            {
                this._groupserial = value;
                this.InitGroupSerial();
            }
        }

        private string _cementlimegrade;
        public string CementLimeGrade
        {
            get
            {
                return this._cementlimegrade;
            }
            set
            {
                this._cementlimegrade = value;
            }
        }

        private decimal? _usage;
        public decimal? Usage
        {
            get
            {
                return this._usage;
            }
            set
            {
                this._usage = value;
            }
        }

        private string _moldmethod;
        public string MoldMethod
        {
            get
            {
                return this._moldmethod;
            }
            set
            {
                this._moldmethod = value;
            }
        }

        private DateTime? _formdate;
        public DateTime? FormDate
        {
            get
            {
                return this._formdate;
            }
            set
            {
                this._formdate = value;
            }
        }

        private decimal? _wopti;
        public decimal? wOpti
        {
            get
            {
                return this._wopti;
            }
            set
            {
                this._wopti = value;
            }
        }

        private decimal? _dmaxdry;
        public decimal? dMaxDry
        {
            get
            {
                return this._dmaxdry;
            }
            set
            {
                this._dmaxdry = value;
            }
        }

        private decimal? _maxvalue;
        public decimal? MaxValue
        {
            get
            {
                return this._maxvalue;
            }
            set
            {
                this._maxvalue = value;
            }
        }

        private decimal? _minvalue;
        public decimal? MinValue
        {
            get
            {
                return this._minvalue;
            }
            set
            {
                this._minvalue = value;
            }
        }

        private decimal? _avgvalue;
        public decimal? AvgValue
        {
            get
            {
                return this._avgvalue;
            }
            set
            {
                this._avgvalue = value;
            }
        }

        private decimal? _s;
        public decimal? S
        {
            get
            {
                return this._s;
            }
            set
            {
                this._s = value;
            }
        }

        private decimal? _cv;
        public decimal? Cv
        {
            get
            {
                return this._cv;
            }
            set
            {
                this._cv = value;
            }
        }

        private decimal? _rc095;
        public decimal? Rc095
        {
            get
            {
                return this._rc095;
            }
            set
            {
                this._rc095 = value;
            }
        }

        private decimal? _calcrd;
        public decimal? CalcRd
        {
            get
            {
                return this._calcrd;
            }
            set
            {
                this._calcrd = value;
            }
        }

        /// <summary>
        /// Setting the type copies it into each row's SpecType. PSpecType does the same through the
        /// rows' PSpecType.
        /// </summary>
        private string _spectype;
        /// <summary>
        /// 试件规格
        /// </summary>
        public string SpecType
        {
            get
            {
                return this._spectype;
            }
            set
            {
                this._spectype = value;
                this.SetSpecType();
            }
        }

        /// <summary>
        /// Writing DesignStrth or RoadGrade through these plain properties does not recompute
        /// CalcRd; only PDesignStrth and PRoadGrade do.
        /// </summary>
        private decimal? _designstrth;
        /// <summary>
        /// 设计抗压强度
        /// </summary>
        public decimal? DesignStrth
        {
            get
            {
                return this._designstrth;
            }
            set
            {
                this._designstrth = value;
            }
        }

        private string _roadgrade;
        /// <summary>
        /// 公路等级
        /// </summary>
        public string RoadGrade
        {
            get
            {
                return this._roadgrade;
            }
            set
            {
                this._roadgrade = value;
            }
        }

        /// <summary>
        /// The P-prefixed properties from here on share backing fields with the plain ones above,
        /// so each pair reads the same value. Most carry [IgnoreProperty], and only some raise
        /// notifications.
        /// </summary>
        [IgnoreProperty]
        public string PTestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
            }
        }

        [IgnoreProperty]
        public decimal? PMaxValue
        {
            get
            {
                return this._maxvalue;
            }
            set
            {
                this._maxvalue = value;
            }
        }

        [IgnoreProperty]
        public decimal? PMinValue
        {
            get
            {
                return this._minvalue;
            }
            set
            {
                this._minvalue = value;
            }
        }

        [IgnoreProperty]
        public decimal? PAvgValue
        {
            get
            {
                return this._avgvalue;
            }
            set
            {
                this._avgvalue = value;
                // Fires AvgRcChanged and triggers a refresh through OnDetailPropertyChanged.
                this.OnDetailPropertyChanged("PAvgValue");
            }
        }

        [IgnoreProperty]
        public decimal? PS
        {
            get
            {
                return this._s;
            }
            set
            {
                this._s = value;
            }
        }

        [IgnoreProperty]
        public decimal? PCv
        {
            get
            {
                return this._cv;
            }
            set
            {
                this._cv = value;
                // Fires CvChanged but does not recompute CalcRd. AutoAssess sets CalcRd itself
                // right after setting PCv.
                this.OnDetailPropertyChanged("PCv");
            }
        }

        [IgnoreProperty]
        public decimal? PRc095
        {
            get
            {
                return this._rc095;
            }
            set
            {
                this._rc095 = value;
            }
        }

        [IgnoreProperty]
        public decimal? PCalcRd
        {
            get
            {
                return this._calcrd;
            }
            set
            {
                this._calcrd = value;
            }
        }

        [IgnoreProperty]
        public string PCementLimeGrade
        {
            get
            {
                return this._cementlimegrade;
            }
            set
            {
                this._cementlimegrade = value;
            }
        }

        /// <summary>
        /// Method form of the PCementLimeGrade setter. It writes the same field and raises no
        /// notification; SetUsage, SetwOpti and SetdMaxDry follow the same pattern.
        /// </summary>
        public void SetCementLimeGrade(string value)
        {
            this.PCementLimeGrade = value;
        }

        [IgnoreProperty]
        public decimal? PUsage
        {
            get
            {
                return this._usage;
            }
            set
            {
                this._usage = value;
            }
        }

        public void SetUsage(decimal? value)
        {
            this.PUsage = value;
        }

        [IgnoreProperty]
        public string PMoldMethod
        {
            get
            {
                return this._moldmethod;
            }
            set
            {
                this._moldmethod = value;
            }
        }

        public DateTime? PFormDate
        {
            get
            {
                return this._formdate;
            }
            set
            {
                this._formdate = value;
            }
        }

        [IgnoreProperty]
        public string SFormDate
        {
            get
            {
                // An empty date shows as an empty string; otherwise it is formatted as
                // year-month-day.
                return !this._formdate.HasValue ? string.Empty : this._formdate.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                DateTime d = new DateTime();
                // Parses with DateTime.TryParse. Text that fails to parse, including empty text,
                // clears the date instead of keeping the old value.
                if (DateTime.TryParse(value, out d))
                {
                    this._formdate = d;
                }
                else
                {
                    this._formdate = null;
                }
            }
        }

        [IgnoreProperty]
        public decimal? PwOpti
        {
            get
            {
                return this._wopti;
            }
            set
            {
                this._wopti = value;
            }
        }

        public void SetwOpti(decimal? value)
        {
            this.PwOpti = value;
        }

        [IgnoreProperty]
        public decimal? PdMaxDry
        {
            get
            {
                return this._dmaxdry;
            }
            set
            {
                this._dmaxdry = value;
            }
        }

        public void SetdMaxDry(decimal? value)
        {
            this.PdMaxDry = value;
        }

        [IgnoreProperty]
        public string PSpecType
        {
            get
            {
                return this._spectype;
            }
            set
            {
                this._spectype = value;
                // Pushes the type to the rows through their PSpecType.
                this.SetPSpecType();
            }
        }

        [IgnoreProperty]
        public decimal? PDesignStrth
        {
            get
            {
                return this._designstrth;
            }
            set
            {
                this._designstrth = value;
                // Recomputes CalcRd from the current PCv and road grade, then refreshes.
                this.OnDetailPropertyChanged("PDesignStrth");
            }
        }

        [IgnoreProperty]
        public string PRoadGrade
        {
            get
            {
                return this._roadgrade;
            }
            set
            {
                this._roadgrade = value;
                this.OnDetailPropertyChanged("PRoadGrade");
            }
        }

        private string _overProofInfo;
        [IgnoreProperty]
        public string OverProofInfo
        {
            get
            {
                return this._overProofInfo;
            }
            set
            {
                this._overProofInfo = value;
                // Every assignment refreshes the display, so AutoAssess, which sets this several
                // times, triggers several refreshes.
                this.OnDetailPropertyChanged("OverProofInfo");
            }
        }

        /// <summary>
        /// Upper bound on rows. AddNewRow stops adding once this many exist.
        /// </summary>
        private const int Detail_count = 13;
        private List<Test070701DetailEntryD4> detailEntry;

        public List<Test070701DetailEntryD4> DetailEntry
        {
            get
            {
                return this.detailEntry;
            }
            set
            {
                this.detailEntry = value;
            }
        }

        /// <summary>
        /// 初始化明细表TestSerialID
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test070701DetailEntryD4 item in this.detailEntry)
                {
                    // Only fills rows that have no serial id yet, so ids already assigned to rows
                    // survive a header change.
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure. The other catch blocks in this class do the same.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Each property name picks its own action below, and all of them fall through to
                // the refresh at the end.
                if (propertyName == "PAvgValue")
                {
                    if (this.AvgRcChanged != null)
                    {
                        this.AvgRcChanged(this.AvgValue);
                    }
                }
                if (propertyName == "PCv")
                {
                    if (this.CvChanged != null)
                    {
                        // The event receives PCv, which is the same field as Cv.
                        this.CvChanged(this.PCv);
                    }
                }
                if (propertyName == "PDesignStrth" || propertyName == "PRoadGrade")
                {
                    // Both inputs are required, and clearing either one clears CalcRd. Even with
                    // both set, a missing PCv or an unmatched road grade still gives null from
                    // AutoCalcRd.
                    if (this.PDesignStrth.HasValue && !string.IsNullOrEmpty(this.PRoadGrade))
                    {
                        this.PCalcRd = this.AutoCalcRd(this.PDesignStrth, this.PCv, this.PRoadGrade);
                    }
                    else
                    {
                        this.PCalcRd = null;
                    }
                }
                //刷新控件显示
                if (this.RefreshData != null)
                {
                    // Runs for every property routed here, including OverProofInfo, which has no
                    // branch of its own above.
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region 修改组号、规格后更改明细表相关数据

        /// <summary>
        /// 初始化明细表组号
        /// </summary>
        private void InitGroupSerial()
        {
            try
            {
                foreach (Test070701DetailEntryD4 item in this.DetailEntry)
                {
                    item.GroupSerial = this.GroupSerial;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 设置规格
        /// </summary>
        public void SetPSpecType()
        {
            // Loops over a snapshot of the rows, so the list is not enumerated directly while row
            // setters run.
            foreach (Test070701DetailEntryD4 item in this.DetailEntry.ToList())
            {
                item.PSpecType = this.PSpecType;
            }
        }

        /// <summary>
        /// 设置规格
        /// </summary>
        public void SetSpecType()
        {
            foreach (Test070701DetailEntryD4 item in this.DetailEntry.ToList())
            {
                item.SpecType = this.SpecType;
            }
        }

        #endregion

        /// <summary>
        /// 自动评定
        /// </summary>
        public void AutoAssess()
        {
            this.OverProofInfo = string.Empty;
            // Only rows that have a PRc value take part; rows without one are skipped.
            List<decimal> list = this.DetailEntry.Where(item => item.PRc.HasValue).Select(item => item.PRc.Value).ToList();
            if (list.Count > 0)
            {
                // With a single value only max and min are set. The spread statistics below need
                // at least two values.
                this.PMaxValue = list.Max();
                this.PMinValue = list.Min();
                if (list.Count >= 2)
                {
                    // Each statistic is rounded before it feeds the next one: the mean to 1
                    // decimal, S from the rounded mean to 2, and Cv from the rounded S and mean to
                    // 2.
                    decimal? avg = TestCalculate.AutoAvg(list);
                    // Setting PAvgValue fires AvgRcChanged, and setting PCv two steps later fires
                    // CvChanged, in that order.
                    this.PAvgValue = !avg.HasValue ? avg : avg.Value.RoundNumeric(1);
                    decimal? s = TestCalculate.AutoS(list, this.PAvgValue);
                    this.PS = !s.HasValue ? s : s.Value.RoundNumeric(2);
                    decimal? cv = TestCalculate.AutoCv(this.PS, this.PAvgValue);
                    this.PCv = !cv.HasValue ? cv : cv.Value.RoundNumeric(2);
                    // Rc095 is set through the plain property, so no event fires for it.
                    this.Rc095 = this.AutoRc095(this.PAvgValue, this.PS);
                    // CalcRd is computed here directly because changing PCv does not trigger the
                    // PDesignStrth/PRoadGrade recalculation path.
                    this.PCalcRd = this.AutoCalcRd(this.PDesignStrth, this.PCv, this.PRoadGrade);
                    // Combines the Cv check and the mean check. The line break is added only when
                    // the Cv message is present, so a lone mean message has no leading blank line.
                    this.OverProofInfo = this.ShowMsg1(this.PSpecType, this.PCv);
                    if (!string.IsNullOrEmpty(this.OverProofInfo))
                    {
                        this.OverProofInfo += "\r\n";
                    }
                    this.OverProofInfo += this.ShowMsg2(this.PAvgValue, this.PCalcRd);
                }
                else
                {
                    // Fewer than two values: max and min stay set, and every derived value and the
                    // message are cleared.
                    this.PAvgValue = null;
                    this.PS = null;
                    this.PCv = null;
                    this.Rc095 = null;
                    this.PCalcRd = null;
                    this.OverProofInfo = string.Empty;
                }
            }
            else
            {
                // No usable rows: every result, including max and min, is cleared.
                this.PMaxValue = null;
                this.PMinValue = null;
                this.PAvgValue = null;
                this.PS = null;
                this.PCv = null;
                this.Rc095 = null;
                this.PCalcRd = null;
                this.OverProofInfo = string.Empty;
            }
        }

        /// <summary>
        /// 计算S
        /// </summary>
        /// <param name="avg"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private decimal? AutoS(List<decimal> list, decimal? avg)
        {
            decimal result;
            // Needs a mean and at least two values; otherwise returns null.
            if (avg == null || list == null || list.Count < 2)
            {
                return null;
            }

            // Sample standard deviation with n-1, computed in double and converted back to
            // decimal. Values 4, 5, 6 with mean 5 give squared deviations 1+0+1 = 2, divided by 2
            // is 1, and the square root is 1.00.
            result = (decimal)Math.Sqrt(list.Select(item => Math.Pow((double)(item - avg), 2)).Sum() / (list.Count - 1));
            return result.RoundNumeric(2);
        }

        /// <summary>
        /// 计算变异系数
        /// </summary>
        /// <param name="s"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        private decimal? AutoCv(decimal? s, decimal? avg)
        {
            // A zero mean gives null instead of reaching the division in GetCv.
            if (s != null && avg != null && avg != 0)
            {
                return (this.GetCv(s.Value, avg.Value)).RoundNumeric(2);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 计算 R0.95K
        /// </summary>
        /// <param name="avg"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        private decimal? AutoRc095(decimal? avg, decimal? s)
        {
            if (avg != null && s != null)
            {
                // Rounded to one decimal, e.g. 4.1775 becomes 4.2.
                return (this.GetRC95(avg.Value, s.Value)).RoundNumeric(1);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 计算设计抗压模量R
        /// </summary>
        /// <param name="designStrth"></param>
        /// <param name="cv"></param>
        /// <param name="roadGrade"></param>
        /// <returns></returns>
        private decimal? AutoCalcRd(decimal? designStrth, decimal? cv, string roadGrade)
        {
            decimal? result;
            // Requires design strength and Cv; the road grade is checked inside GetCalcRd.
            if (designStrth != null && cv != null)
            {
                result = this.GetCalcRd(designStrth.Value, cv.Value, roadGrade);
                // A non-null result is rounded to one decimal, and null passes through unchanged.
                result = result.HasValue ? (this.GetCalcRd(designStrth.Value, cv.Value, roadGrade)).Value.RoundNumeric(1) : this.GetCalcRd(designStrth.Value, cv.Value, roadGrade);
                return result;
            }
            else
            {
                result = null;
                return result;
            }
        }

        private string ShowMsg1(string specType, decimal? cv)
        {
            // No Cv means no message, whatever the specimen type.
            if (!cv.HasValue)
            {
                return string.Empty;
            }
            bool flag = false;
            // A specimen type other than the three constants leaves flag false, so MSG1 is
            // returned whenever Cv has a value.
            switch (specType)
            {
                case SPECTYPE_S:
                    // Cv limits in percent, each inclusive: small 6, medium 10, large 15. For
                    // example, Cv 10.00 on a medium specimen passes and 10.01 returns MSG1.
                    if (cv.Value <= 6)
                    {
                        flag = true;
                    }
                    break;
                case SPECTYPE_N:
                    if (cv.Value <= 10)
                    {
                        flag = true;
                    }
                    break;
                case SPECTYPE_B:
                    if (cv.Value <= 15)
                    {
                        flag = true;
                    }
                    break;
            }
            if (flag)
            {
                return string.Empty;
            }
            else
            {
                return MSG1;
            }
        }

        private string ShowMsg2(decimal? avg, decimal? calcRd)
        {
            // Returns an empty string when either value is missing.
            if (avg.HasValue && calcRd.HasValue)
            {
                // Returns MSG3 when the mean is below CalcRd, e.g. mean 3.4 against 3.6. A mean
                // equal to or above CalcRd returns an empty string.
                if (avg < calcRd && avg.HasValue && calcRd.HasValue)
                {
                    return MSG3;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 增行
        /// </summary>
        public void AddNewRow()
        {
            // At 13 rows the call returns without adding a row or refreshing.
            if (this.DetailEntry.Count >= Detail_count)
            {
                return;
            }
            // The new row number is the current count plus one, e.g. three rows give TestSerial 4.
            int ts = this.DetailEntry.Count + 1;

            Test070701DetailEntryD4 detailEntry = new Test070701DetailEntryD4();
            detailEntry.TestSerialID = this.TestSerialID;
            detailEntry.GroupSerial = this.GroupSerial;
            detailEntry.TestSerial = ts;
            detailEntry.SpecType = this.SpecType;
            // The row gets the same refresh callback, and this header's AutoAssess is added to the
            // row's AutoAssess so the row can start a re-evaluation of the whole group.
            detailEntry.RefreshData = this.RefreshData;
            detailEntry.AutoAssess += this.AutoAssess;
            this.DetailEntry.Add(detailEntry);
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// 删除空白行
        /// </summary>
        public void RemoveNullRow()
        {
            // Removes rows that report IsNullEntry, looping over a snapshot because the list
            // changes during the loop. The remaining rows keep their TestSerial numbers.
            foreach (Test070701DetailEntryD4 item in this.DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    this.DetailEntry.Remove(item);
                }
            }
            //刷新控件显示
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
    }
}
