/*
 * Collects the rows of one test record in three lists and, from the rows of the first list, fits a
 * straight line of log10(Pene) against T to derive five results. Rows are created only through
 * AddNewRow, AddNewRow2 and AddNewRow3. These cap each list, number the new row, hand it the
 * parent's RefreshData and RefreshMsg delegates and subscribe the parent's SetMsg to it. Rows of
 * the first list also subscribe AuotEquation, which they can invoke to re-run the fit. Each result
 * has two properties over one backing field, and the IsDuctDisp100 pair pushes its value into the
 * rows of the second list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// The three delegates are NonSerialized, so they are null on a deserialized copy until
    /// assigned again; every call site in this class checks for null before invoking them.
    /// </summary>
    [Serializable]
    public class Test081601Entry : BaseEntry
    {
        /// <summary>
        /// DetailEntry个数
        /// </summary>
        public const int DETAIL1_COUNT = 5;

        /// <summary>
        /// DetailEntry个数
        /// </summary>
        public const int DETAIL23_COUNT = 2;

        /// <summary>
        /// 每次集合变化时进入委托
        /// </summary>
        [NonSerialized]
        public Test081601EntryRefreshData RefreshData;

        /// <summary>
        /// 每次集合变化时进入委托
        /// </summary>
        [NonSerialized]
        public Test081601EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 每次集合变化时进入委托
        /// </summary>
        [NonSerialized]
        public Test081601EntrySetRColor SetRColor;

        #region Field
        private string _testserialid;
        /// <summary>
        /// These five fields each back two public properties, one with and one without the P
        /// prefix, so writing through either changes what both return.
        /// </summary>
        private decimal? _cpene;
        private decimal? _indexpene;
        private decimal? _t800;
        private decimal? _t12;
        private decimal? _tplastic;
        private List<Test081601DetailEntry> detailEntry;
        private List<Test081601DetailEntry2> detailEntry2;
        private List<Test081601DetailEntry3> detailEntry3;
        /// <summary>
        /// Starts true through a field initializer, which bypasses the setter, so no row receives
        /// this value when the entry is constructed.
        /// </summary>
        private bool _isductdisp100=true;
        #endregion Field


        #region Construct
        /// <summary>
        /// Creates the three row lists empty and gives each entry its own fresh option lists of
        /// fixed strings; the delegates stay null here.
        /// </summary>
        public Test081601Entry()
        {
            detailEntry = new List<Test081601DetailEntry>();
            detailEntry2 = new List<Test081601DetailEntry2>();
            detailEntry3 = new List<Test081601DetailEntry3>();
            this.T1Items = new List<string>() { "5", "10", "15", "20", "25", "30" };
            this.TestLoadItems = new List<string>() { "100" };
            this.TestTimeItems = new List<string>() { "5" };
            this.T2Items = new List<string>() { "5", "10", "15", "20", "25" };
            this.KeepWarmTimeItems = new List<string>() { "1", "1.5" };
            this.TensSpeedItems = new List<string>() { "5" };
            this.T3Items = new List<string>() { "5", "32" };
            this.HeatMediumItems = new List<string>() { "蒸馏水", "甘油" };
            this.HeatSpeedItems = new List<string>() { "5" };
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the lists exist before the delegates
        /// are stored; rows copy these delegates only at the moment they are added.
        /// </summary>
        public Test081601Entry(Test081601EntryRefreshData refreshData, Test081601EntryShowAvgMessage refreshMsg, Test081601EntrySetRColor setRColor)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
            this.SetRColor = setRColor;
        }
        #endregion Construct

        #region Method
        private List<string> t1Items;

        /// <summary>
        /// The option lists below are plain get/set pairs that raise no notification, and nothing
        /// else in this class reads them.
        /// </summary>
        public List<string> T1Items
        {
            get { return t1Items; }
            set { t1Items = value; }
        }

        private List<string> testLoadItems;

        public List<string> TestLoadItems
        {
            get { return testLoadItems; }
            set { testLoadItems = value; }
        }

        private List<string> testTimeItems;

        public List<string> TestTimeItems
        {
            get { return testTimeItems; }
            set { testTimeItems = value; }
        }

        private List<string> t2Items;

        public List<string> T2Items
        {
            get { return t2Items; }
            set { t2Items = value; }
        }

        private List<string> keepWarmTimeItems;

        public List<string> KeepWarmTimeItems
        {
            get { return keepWarmTimeItems; }
            set { keepWarmTimeItems = value; }
        }

        private List<string> tensSpeedItems;

        public List<string> TensSpeedItems
        {
            get { return tensSpeedItems; }
            set { tensSpeedItems = value; }
        }

        private List<string> t3Items;

        public List<string> T3Items
        {
            get { return t3Items; }
            set { t3Items = value; }
        }

        private List<string> heatMediumItems;

        public List<string> HeatMediumItems
        {
            get { return heatMediumItems; }
            set { heatMediumItems = value; }
        }

        private List<string> heatSpeedItems;

        public List<string> HeatSpeedItems
        {
            get { return heatSpeedItems; }
            set { heatSpeedItems = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }
        /// <summary>
        /// 相关系数
        /// </summary>
        public decimal? Cpene
        {
            get { return _cpene; }
            set
            {
                // SetRColor receives the new value only when it is non-null and a delegate is set;
                // assigning null clears the field without any call.
                _cpene = value;
                if (this.SetRColor != null && value != null)
                    this.SetRColor(value.Value);
            }
        }
        /// <summary>
        /// 针入度指数
        /// </summary>
        public decimal? IndexPene
        {
            get { return _indexpene; }
            set
            {
                _indexpene = value;
            }
        }
        /// <summary>
        /// 当量软化点
        /// </summary>
        public decimal? T800
        {
            get { return _t800; }
            set
            {
                _t800 = value;
            }
        }

        /// <summary>
        /// 当量脆点
        /// </summary>
        public decimal? T12
        {
            get { return _t12; }
            set
            {
                _t12 = value;
            }
        }
        /// <summary>
        /// 塑性温度范围
        /// </summary>
        public decimal? Tplastic
        {
            get { return _tplastic; }
            set
            {
                _tplastic = value;
            }
        }
        /// <summary>
        /// 是否在181RTFO及其以后沥青延度试验温度为10℃, 伸长速度为5厘米/分钟时进行试验
        /// </summary>
        public bool IsDuctDisp100
        {
            get { return _isductdisp100; }
            set
            {
                // The field is written before propagation, so SetIsDuctDisp100 reads the new value
                // back through the getter.
                _isductdisp100 = value;
                this.SetIsDuctDisp100();
            }
        }
        /// <summary>
        /// 相关系数
        /// </summary>
        public decimal? PCpene
        {
            // Same field and SetRColor call as Cpene; AuotEquation writes its coefficient through
            // this property, so a computed value also reaches SetRColor.
            get { return _cpene; }
            set
            {
                _cpene = value;
                if (this.SetRColor != null && value != null)
                    this.SetRColor(value.Value);
            }
        }
        /// <summary>
        /// 针入度指数
        /// </summary>
        public decimal? PIndexPene
        {
            get { return _indexpene; }
            set
            {
                _indexpene = value;
            }
        }
        /// <summary>
        /// 当量软化点
        /// </summary>
        public decimal? PT800
        {
            get { return _t800; }
            set
            {
                _t800 = value;
            }
        }

        /// <summary>
        /// 当量脆点
        /// </summary>
        public decimal? PT12
        {
            get { return _t12; }
            set
            {
                _t12 = value;
            }
        }
        /// <summary>
        /// 塑性温度范围
        /// </summary>
        public decimal? PTplastic
        {
            get { return _tplastic; }
            set
            {
                _tplastic = value;
            }
        }
        /// <summary>
        /// 是否在181RTFO及其以后沥青延度试验温度为10℃, 伸长速度为5厘米/分钟时进行试验
        /// </summary>
        public bool PIsDuctDisp100
        {
            get { return _isductdisp100; }
            set
            {
                // Shares _isductdisp100 with IsDuctDisp100, so both always read alike, but this
                // setter pushes to each row's PIsDuctDisp100 while the other pushes to
                // IsDuctDisp100; each setter updates only one of the two row properties.
                _isductdisp100 = value;
                this.SetPIsDuctDisp100();
            }
        }
        public List<Test081601DetailEntry> DetailEntry
        {
            // Assigning a new list here wires no delegates or subscriptions into its rows; the
            // AddNewRow methods are the only place in this class that does that.
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        public List<Test081601DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }
        public List<Test081601DetailEntry3> DetailEntry3
        {
            get { return detailEntry3; }
            set { detailEntry3 = value; }
        }
        private void SetIsDuctDisp100()
        {
            // Only rows already in detailEntry2 at the moment of the set receive the value;
            // AddNewRow2 does not copy it into rows added later.
            foreach(Test081601DetailEntry2 item in this.detailEntry2)
            {
                item.IsDuctDisp100 = this.IsDuctDisp100;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        private void SetPIsDuctDisp100()
        {
            foreach (Test081601DetailEntry2 item in this.detailEntry2)
            {
                item.PIsDuctDisp100 = this.PIsDuctDisp100;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// 自动求解方程
        /// </summary>
        private void AuotEquation()
        {
            List<Test081601DetailEntry> EntryList;
            // A usable row needs both T and Pene set, so rows still being filled in are skipped
            // rather than treated as zero.
            EntryList = this.detailEntry.Where(entry => entry.T != null && entry.Pene != null && entry.Pene.Value > 0).ToList();
            // A line can be fitted through two points, but the fit here needs at least three
            // usable rows; with fewer, all five results are cleared.
            if (EntryList.Count >= 3)
            {
                List<double> valueXi;
                List<double> valueYi;
                List<double> valueXiPlus;
                List<double> valueYiPlus;
                List<double> valueXiYi;
                valueXi = EntryList.Select(entry => (double)entry.T.Value).ToList();
                // Penetration is fitted on a log10 scale against temperature, so each value must
                // be positive; the filter above leaves out zero or negative values.
                valueYi = EntryList.Select(entry => Math.Log10((double)entry.Pene.Value)).ToList();
                valueXiPlus = valueXi.Select(item => Math.Pow(item, 2)).ToList();
                valueYiPlus = valueYi.Select(item => Math.Pow(item, 2)).ToList();
                valueXiYi = EntryList.Select(entry => (double)entry.T.Value * Math.Log10((double)entry.Pene.Value)).ToList();
                int count = EntryList.Count;
                // k, m and n are the sums of squared deviations of T, of log10(Pene), and of their
                // cross products; k is zero when all T are equal and m when all Pene are equal.
                double k = valueXiPlus.Sum() - Math.Pow(valueXi.Sum(), 2) / count;
                double m = valueYiPlus.Sum() - Math.Pow(valueYi.Sum(), 2) / count;
                double n = valueXiYi.Sum() - (valueXi.Sum() * valueYi.Sum()) / count;
                // The slope divides by k, the coefficient by the square root of k*m, and the later
                // results divide by the slope b = n/k, so any zero among the three clears all five
                // results instead.
                if (k != 0 && n != 0 && m != 0)
                {
                    // Least-squares slope and intercept. Example: T = 10, 20, 30 with Pene = 10,
                    // 100, 1000 gives y = 1, 2, 3, k = 200, m = 2, n = 20, so b = 0.1 and a = (6 -
                    // 0.1*60)/3 = 0.
                    double b = n / k;
                    double a = (valueYi.Sum() - b * valueXi.Sum()) / count;
                    // With k and m both non-zero the product is normally positive; the else branch
                    // covers a product that is not, where Sqrt would give NaN or zero. In the
                    // example den = sqrt(400) = 20, so the coefficient is 20/20 = 1.
                    double den = Math.Sqrt(k * m);
                    if (den > 0)
                        this.PCpene = DataConvert.RoundNumeric((decimal)(n / den), 3);
                    else
                        this.PCpene = null;

                    // In the example, with b = 0.1, this gives (20 - 50)/(1 + 5) = -5.
                    this.PIndexPene = DataConvert.RoundNumeric((decimal)((20.0 - (500.0 * b)) / (1.0 + (50.0 * b))), 2);
                    // In the example, with a = 0 and b = 0.1, PT800 is 2.9031/0.1 = 29.031, passed
                    // with 2 requested digits, and PT12 is 0.0792/0.1 = 0.792.
                    this.PT800 = DataConvert.RoundNumeric((decimal)((2.9031 - a) / b), 2);
                    this.PT12 = DataConvert.RoundNumeric((decimal)((0.0792 - a) / b), 2);
                    // Equals PT800 minus PT12 before rounding, because 2.9031 - 0.0792 = 2.8239
                    // and the intercept cancels; in the example this gives 28.239.
                    this.PTplastic = DataConvert.RoundNumeric((decimal)(2.8239 / b), 2);
                }
                else
                {
                    this.PCpene = null;
                    this.PIndexPene = null;
                    this.PT800 = null;
                    this.PT12 = null;
                    this.PTplastic = null;
                }
            }
            else
            {
                this.PCpene = null;
                this.PIndexPene = null;
                this.PT800 = null;
                this.PT12 = null;
                this.PTplastic = null;
            }

            // Runs in every branch, after the results have been written or cleared.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        public void SetMsg(string value)
        {
            // An empty message still shows the warning of a row that fails, whichever row was
            // edited last.
            if (string.IsNullOrEmpty(value))
            {
                // Rows are searched in the order DetailEntry, DetailEntry2, DetailEntry3, each in
                // list order, and the first non-empty OverProofInfo wins; when none is found, ??
                // keeps the original null or empty value.
                value = this.DetailEntry.Select(x => x.OverProofInfo)
                    .Concat(this.DetailEntry2.Select(x => x.OverProofInfo))
                    .Concat(this.DetailEntry3.Select(x => x.OverProofInfo))
                    .FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? value;
            }
            // Overwritten on every call, including with null or empty when no row holds a message.
            this.OverProofInfo = value;
        }
        public void AddNewRow()
        {
            // At DETAIL1_COUNT rows the call returns without adding a row or invoking RefreshData.
            if (this.DetailEntry.Count >= Test081601Entry.DETAIL1_COUNT)
            {
                return;
            }
            // The code is one more than the current count, so with two rows present the new row
            // gets "3".
            int autoSpecCode = this.DetailEntry.Count + 1;
            // The row keeps the delegate instances held right now; assigning RefreshData or
            // RefreshMsg on this entry later does not reach rows already added.
            Test081601DetailEntry detailNewEntry = new Test081601DetailEntry() { SpecCode = autoSpecCode.ToString(), RefreshData = this.RefreshData, RefreshMsg = this.RefreshMsg };
            // Only rows of this first list are subscribed to AuotEquation, so only they can
            // trigger the fit.
            detailNewEntry.AuotEquation += new Test081601EntryAuotEquation(this.AuotEquation);
            detailNewEntry.SetMsg += new Test081601EntrySetStr(SetMsg);
            this.DetailEntry.Add(detailNewEntry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        public void AddNewRow2()
        {
            // Same steps as AddNewRow but capped by DETAIL23_COUNT and without the AuotEquation
            // subscription.
            if (this.DetailEntry2.Count >= Test081601Entry.DETAIL23_COUNT)
            {
                return;
            }
            int autoSpecCode = this.DetailEntry2.Count + 1;
            Test081601DetailEntry2 detailNewEntry = new Test081601DetailEntry2() { SpecCode = autoSpecCode.ToString(), RefreshData = this.RefreshData, RefreshMsg = this.RefreshMsg };
            detailNewEntry.SetMsg += new Test081601EntrySetStr(SetMsg);
            this.DetailEntry2.Add(detailNewEntry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        public void AddNewRow3()
        {
            // Shares the DETAIL23_COUNT cap with DetailEntry2 but counts its own list; like
            // AddNewRow2, it subscribes only SetMsg.
            if (this.DetailEntry3.Count >= Test081601Entry.DETAIL23_COUNT)
            {
                return;
            }
            int autoSpecCode = this.DetailEntry3.Count + 1;
            Test081601DetailEntry3 detailNewEntry = new Test081601DetailEntry3() { SpecCode = autoSpecCode.ToString(), RefreshData = this.RefreshData, RefreshMsg = this.RefreshMsg };
            detailNewEntry.SetMsg += new Test081601EntrySetStr(SetMsg);
            this.DetailEntry3.Add(detailNewEntry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion Method
    }
}
