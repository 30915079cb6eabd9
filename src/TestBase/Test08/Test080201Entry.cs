/*
 * Holds a test record with three lists of detail rows and fits a straight line to the first list
 * to derive five results. Rows added through the AddNewRow methods receive the shared RefreshData
 * and RefreshMsg callbacks and subscribe this entry's handlers: AuotEquation for first-list rows,
 * and SetMsg, SetMsg2 or SetMsg3 for their message lists. AuotEquation regresses log10(Pene) on T
 * and writes the results through the P-prefixed properties, which share backing fields with Cpene,
 * IndexPene, T800, T12 and Tplastic. Setting either IsDuctDisp100 flag copies it to every row of
 * the second list, then refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test080201Entry : BaseEntry
    {
        /// <summary>
        /// 编入明细
        /// </summary>
        public const int DETAIL1_COUNT = 5;

        /// <summary>
        /// AddNewRow caps the first list at 5 rows, and AddNewRow2 and AddNewRow3 cap the second
        /// and third lists at 2 rows each.
        /// </summary>
        public const int DETAIL23_COUNT = 2;

        /// <summary>
        /// All three callbacks are excluded from serialization, so they are null on a deserialized
        /// entry. Each place this class invokes RefreshData or SetRColor checks for null first.
        /// </summary>
        [NonSerialized]
        public Test080201EntryRefreshData RefreshData;
        [NonSerialized]
        public Test080201EntryShowAvgMessage RefreshMsg;
        [NonSerialized]
        public Test080201EntrySetRColor SetRColor;

        public Test080201Entry()
        {
            detailEntry = new List<Test080201DetailEntry>();
            detailEntry2 = new List<Test080201DetailEntry2>();
            detailEntry3 = new List<Test080201DetailEntry3>();
            T1Items = new List<string>{ "5", "10", "15", "20", "25", "30" };
            TestLoadItems = new List<string> { "100" };
            TestTimeItems = new List<string> { "5" };
            T2Items = new List<string> { "5", "10", "15", "20", "25" };
            KeepWarmTimeItems = new List<string> { "1", "1.5" };
            TensSpeedItems = new List<string> { "5" };
            T3Items = new List<string> { "5", "32" };
            HeatMediumItems = new List<string> { "蒸馏水", "甘油" };
            HeatSpeedItems = new List<string> { "5" };

        }

        /// <summary>
        /// Chains to the parameterless constructor, so the lists exist before the callbacks are
        /// stored. Rows copy RefreshData and RefreshMsg when they are added, so reassigning these
        /// fields later does not reach rows that already exist.
        /// </summary>
        public Test080201Entry(Test080201EntryRefreshData refreshData,
                               Test080201EntryShowAvgMessage refreshMsg,
                               Test080201EntrySetRColor setRColor)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            SetRColor = setRColor;
        }
        private List<string> _t1Items;

        public List<string> T1Items
        {
            get { return _t1Items; }
            set { _t1Items = value; }
        }
        private List<string> _testLoadItems;

        public List<string> TestLoadItems
        {
            get { return _testLoadItems; }
            set { _testLoadItems = value; }
        }
        private List<string> _testTimeItems;

        public List<string> TestTimeItems
        {
            get { return _testTimeItems; }
            set { _testTimeItems = value; }
        }
        private List<string> _t2Items;

        public List<string> T2Items
        {
            get { return _t2Items; }
            set { _t2Items = value; }
        }

        private List<string> _keepWarmTimeItems;

        public List<string> KeepWarmTimeItems
        {
            get { return _keepWarmTimeItems; }
            set { _keepWarmTimeItems = value; }
        }
        private List<string> _tensSpeedItems;

        public List<string> TensSpeedItems
        {
            get { return _tensSpeedItems; }
            set { _tensSpeedItems = value; }
        }
        private List<string> _t3Items;

        public List<string> T3Items
        {
            get { return _t3Items; }
            set { _t3Items = value; }
        }
        private List<string> _heatMediumItems;

        public List<string> HeatMediumItems
        {
            get { return _heatMediumItems; }
            set { _heatMediumItems = value; }
        }
        private List<string> _heatSpeedItems;

        public List<string> HeatSpeedItems
        {
            get { return _heatSpeedItems; }
            set { _heatSpeedItems = value; }
        }

        private string _testserialid;
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }

        private decimal? _cpene;
        public decimal? Cpene
        {
            // A non-null value is passed to SetRColor. Assigning null stores null without calling
            // it.
            set { _cpene = value; if (SetRColor != null && value != null) SetRColor(value.Value); }
            get { return _cpene; }
        }

        private decimal? _indexpene;
        public decimal? IndexPene
        {
            set { _indexpene = value; }
            get { return _indexpene; }
        }

        private decimal? _t800;
        public decimal? T800
        {
            set { _t800 = value; }
            get { return _t800; }
        }

        private decimal? _t12;
        public decimal? T12
        {
            set { _t12 = value; }
            get { return _t12; }
        }

        private decimal? _tplastic;
        public decimal? Tplastic
        {
            set { _tplastic = value; }
            get { return _tplastic; }
        }

        private bool _isductdisp100 = true;
        public bool IsDuctDisp100
        {
            get { return _isductdisp100; }
            set { _isductdisp100 = value; SetIsDuctDisp100(); }
        }

        /// <summary>
        /// The P-prefixed properties read and write the same fields as Cpene, IndexPene, T800, T12
        /// and Tplastic, so values written by AuotEquation show under both names. PCpene repeats
        /// the SetRColor call.
        /// </summary>
        public decimal? PCpene
        {
            get { return _cpene; }
            set { _cpene = value; if (SetRColor != null && value != null) SetRColor(value.Value); }
        }

        public decimal? PIndexPene
        {
            get { return _indexpene; }
            set { _indexpene = value; }
        }

        public decimal? PT800
        {
            get { return _t800; }
            set { _t800 = value; }
        }

        public decimal? PT12
        {
            get { return _t12; }
            set { _t12 = value; }
        }

        public decimal? PTplastic
        {
            get { return _tplastic; }
            set { _tplastic = value; }
        }

        /// <summary>
        /// Shares _isductdisp100 with IsDuctDisp100, but its setter pushes the flag to each
        /// second-list row's PIsDuctDisp100 instead of IsDuctDisp100.
        /// </summary>
        public bool PIsDuctDisp100
        {
            get { return _isductdisp100; }
            set { _isductdisp100 = value; SetPIsDuctDisp100(); }
        }

        private string _overProofInfo2;

        public string OverProofInfo2
        {
            get { return _overProofInfo2; }
            set
            {
                _overProofInfo2 = value; OnPropertyChanged("OverProofInfo2");
            }
        }

        private string _overProofInfo3;

        public string OverProofInfo3
        {
            get { return _overProofInfo3; }
            set
            {
                _overProofInfo3 = value; OnPropertyChanged("OverProofInfo3");
            }
        }


        private List<Test080201DetailEntry> detailEntry;
        public List<Test080201DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test080201DetailEntry2> detailEntry2;
        public List<Test080201DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }

        private List<Test080201DetailEntry3> detailEntry3;
        public List<Test080201DetailEntry3> DetailEntry3
        {
            get { return detailEntry3; }
            set { detailEntry3 = value; }
        }

        /// <summary>
        /// Runs on every assignment, even of an unchanged value. Rows added afterwards are not
        /// updated.
        /// </summary>
        private void SetIsDuctDisp100()
        {
            foreach (var entry in detailEntry2)
            {
                entry.IsDuctDisp100 = this.IsDuctDisp100;
            }
            if (RefreshData != null) { RefreshData(); }
        }

        private void SetPIsDuctDisp100()
        {
            foreach (var entry in detailEntry2)
            {
                entry.PIsDuctDisp100 = this.PIsDuctDisp100;
            }
            if (RefreshData != null) { RefreshData(); }
        }

        /// <summary>
        /// Subscribed to each first-list row's AuotEquation event by AddNewRow. It recomputes all
        /// five results from scratch on each call, using only rows where both T and Pene are
        /// non-null.
        /// </summary>
        private void AuotEquation()
        {
            var list1 = detailEntry
                      .Where(entry => entry.T != null && entry.Pene != null)
                      .ToList();

            #region 当满足3个数据时自动计算参数
            // The fit needs at least three rows with both temperature and penetration filled in,
            // and every penetration must be positive. Otherwise all five results are cleared so
            // that stale values never stay on screen.
            if (list1.Count >= 3 && list1.All(entry => entry.Pene.Value > 0))
            {
                var xi = list1.Select(entry => (double)entry.T.Value).ToList();
                // The regression is lg(penetration) against temperature. Every penetration is
                // positive here, so each logarithm is finite.
                var yi = list1.Select(entry => Math.Log10((double)entry.Pene.Value)).ToList();
                var xi2 = xi.Select(item => Math.Pow(item, 2)).ToList();
                var yi2 = yi.Select(item => Math.Pow(item, 2)).ToList();
                var mulxiyi = list1.Select(entry => (double)(entry.T.Value) * Math.Log10((double)entry.Pene.Value)).ToList();

                var n = list1.Count();

                // Worked example: T = 10, 20, 30 with Pene = 10, 100, 1000 gives y = 1, 2, 3. Then
                // l_xx = 1400 − 3600/3 = 200, l_yy = 14 − 36/3 = 2, and l_xy = 140 − 60·6/3 = 20.
                var l_xx = xi2.Sum() - Math.Pow(xi.Sum(), 2) / n;
                var l_yy = yi2.Sum() - Math.Pow(yi.Sum(), 2) / n;
                var l_xy = mulxiyi.Sum() - xi.Sum() * yi.Sum() / n;

                // Non-zero l_xx and l_xy make b non-zero, so the later divisions by b are defined.
                // If any of the three sums is exactly zero, all five results are cleared.
                if (l_xx != 0 && l_xy != 0 && l_yy != 0)
                {
                    // b and a are the least-squares slope and intercept of y = a + bT. In the
                    // example, b = 20/200 = 0.1 and a = (6 − 0.1·60)/3 = 0.
                    var b = l_xy / l_xx;
                    var a = (yi.Sum() - b * xi.Sum()) / n;

                    if ((Math.Sqrt(l_xx * l_yy)) > 0)
                    {
                        // The correlation coefficient is rounded to 3 places. The example gives
                        // 20/√400 = 1.000.
                        PCpene = DataConvert.RoundNumeric((decimal)(l_xy / (Math.Sqrt(l_xx * l_yy))), 3);
                    }
                    else
                    {
                        PCpene = null;
                    }

                    // With b = 0.1, this gives (20 − 50)/(1 + 5) = −5.00.
                    PIndexPene = DataConvert.RoundNumeric((decimal)((20 - 500 * b) / (1 + 50 * b)), 2);

                    // PT800 and PT12 solve a + bT = constant for T. PTplastic divides its constant
                    // by b alone, with no intercept. In the example, PT800 = 2.9031/0.1 = 29.031,
                    // which rounds to 29.03.
                    PT800 = DataConvert.RoundNumeric((decimal)((2.9031 - a) / b), 2);

                    PT12 = DataConvert.RoundNumeric((decimal)((0.0792 - a) / b), 2);

                    PTplastic = DataConvert.RoundNumeric((decimal)((2.8239) / b), 2);
                }
                else
                {
                    PCpene = null;
                    PIndexPene = null;
                    PT800 = null;
                    PT12 = null;
                    PTplastic = null;
                }
            }
            else
            {
                PCpene = null;
                PIndexPene = null;
                PT800 = null;
                PT12 = null;
                PTplastic = null;
            }

            #endregion

            // Refreshes once after all five results are written, whether they were computed or
            // cleared.
            if (RefreshData != null) { RefreshData(); }

        }

        /// <summary>
        /// 设置超标信息
        /// </summary>
        public void SetMsg(string value)
        {
            // A row that still fails keeps its warning shown, whichever row was edited last.
            OverProofInfo = DetailEntry.Select(x => x.OverProofInfo).FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? value;
        }
        /// <summary>
        /// Applies SetMsg's rule to the second list: the first non-empty row message in list order
        /// wins, and value, which may be null or empty, is used only when no row has one. For row
        /// messages "", "A", "B", the result is "A".
        /// </summary>
        public void SetMsg2(string value)
        {
            OverProofInfo2 = DetailEntry2.Select(x => x.OverProofInfo).FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? value;
        }
        /// <summary>
        /// OverProofInfo3's setter raises OnPropertyChanged on each call, even when the text is
        /// unchanged.
        /// </summary>
        public void SetMsg3(string value)
        {
            OverProofInfo3 = DetailEntry3.Select(x => x.OverProofInfo).FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? value;
        }



        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL1_COUNT)
            {
                return;
            }
            // SpecCode is the 1-based position as text, for example "3" when two rows already
            // exist.
            int test_seria = DetailEntry.Count + 1;
            var new_entry = new Test080201DetailEntry()
            {
                SpecCode = test_seria.ToString(),
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            // Only first-list rows added here get the AuotEquation handler. Rows placed into
            // DetailEntry through its setter get no handler from this class and never trigger the
            // fit.
            new_entry.AuotEquation += AuotEquation;
            new_entry.SetMsg += SetMsg;
            DetailEntry.Add(new_entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow2()
        {
            if (DetailEntry2.Count >= DETAIL23_COUNT)
            {
                return;
            }
            int test_seria = DetailEntry2.Count + 1;
            var new_entry = new Test080201DetailEntry2()
            {
                SpecCode = test_seria.ToString(),
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            // Second-list rows report messages through SetMsg2 and do not trigger the regression.
            new_entry.SetMsg += SetMsg2;
            DetailEntry2.Add(new_entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow3()
        {
            if (DetailEntry3.Count >= DETAIL23_COUNT)
            {
                return;
            }
            int test_seria = DetailEntry3.Count + 1;
            var new_entry = new Test080201DetailEntry3()
            {
                SpecCode = test_seria.ToString(),
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            // Third-list rows report through SetMsg3. They trigger neither the fit nor any
            // IsDuctDisp100 update.
            new_entry.SetMsg += SetMsg3;
            DetailEntry3.Add(new_entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

    }
}
