/*
 * Holds one test record: header fields, two lists of measurement rows, and summary statistics
 * computed from those rows. Each value has two properties over one shared backing field. The plain
 * property only stores the value, while the P-prefixed one also calls OnPropertyChanged with its
 * own name. Rows are added through AddNewRow or AddNewRow2, and both lists are capped at
 * DETAIL_COUNT. AutoAssess and AutoAssess2 then read the filled rows and write their results back
 * through the P properties, so every computed value also raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// Marked serializable, so the header values and both detail lists can be serialized together
    /// with whatever BaseEntry itself carries.
    /// </summary>
    [Serializable]
    public class Test130401Entry : BaseEntry
    {
        /// <summary>
        /// Starts both detail lists empty, so AddNewRow, AddNewRow2 and the two assess methods can
        /// read Count and query the lists right away. A caller that later assigns null through
        /// DetailEntry or Detail2Entry makes those methods throw.
        /// </summary>
        public Test130401Entry()
        {
            detailEntry = new List<Test130401DetailEntry>();
            detail2Entry = new List<Test130401Detail2Entry>();
        }
        /// <summary>
        /// One shared cap for both detail lists. Once a list holds 10 rows, AddNewRow or AddNewRow2
        /// returns without adding anything.
        /// </summary>
        public const int DETAIL_COUNT = 10;
        /// <summary>
        /// Each backing field here is read and written by two properties: the plain one, such as
        /// TestSerialID, and the notifying one, such as PTestSerialID. Changing either property
        /// changes the value seen by both.
        /// </summary>
        private String _testserialid;
        public String TestSerialID
        {
            set { this._testserialid = value; }
            get { return this._testserialid; }
        }
        private String _operator;
        public String Operator
        {
            set { this._operator = value; }
            get { return this._operator; }
        }
        /// <summary>
        /// Defaults to the moment the entry is constructed, not the moment it is saved.
        /// Deserialized or reloaded entries keep whatever value they are given.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            set { this._operatetime = value; }
            get { return this._operatetime; }
        }
        private DateTime? _testdate;
        public DateTime? TestDate
        {
            set { this._testdate = value; }
            get { return this._testdate; }
        }
        private String _maindevice;
        public String MainDevice
        {
            set { this._maindevice = value; }
            get { return this._maindevice; }
        }
        private String _judgementbasis;
        public String JudgementBasis
        {
            set { this._judgementbasis = value; }
            get { return this._judgementbasis; }
        }
        private String _conclusion;
        public String Conclusion
        {
            set { this._conclusion = value; }
            get { return this._conclusion; }
        }
        private String _remark;
        public String Remark
        {
            set { this._remark = value; }
            get { return this._remark; }
        }
        private String _samplecode;
        public String SampleCode
        {
            set { this._samplecode = value; }
            get { return this._samplecode; }
        }
        private String _sampledesc;
        public String SampleDesc
        {
            set { this._sampledesc = value; }
            get { return this._sampledesc; }
        }
        private decimal? _reprquantity;
        public decimal? ReprQuantity
        {
            set { this._reprquantity = value; }
            get { return this._reprquantity; }
        }
        private String _unit;
        public String Unit
        {
            set { this._unit = value; }
            get { return this._unit; }
        }
        private String _sampleorigin;
        public String SampleOrigin
        {
            set { this._sampleorigin = value; }
            get { return this._sampleorigin; }
        }
        private String _smplplace;
        public String SmplPlace
        {
            set { this._smplplace = value; }
            get { return this._smplplace; }
        }
        private String _projpos;
        public String ProjPos
        {
            set { this._projpos = value; }
            get { return this._projpos; }
        }
        /// <summary>
        /// Defaults to false. Nothing in this class reads it, so it does not affect how AutoAssess
        /// or AutoAssess2 compute their results.
        /// </summary>
        private bool _testmethod = false;
        public bool TestMethod
        {
            set { this._testmethod = value; }
            get { return this._testmethod; }
        }
        /// <summary>
        /// The average, S and Cv results for the p2 column of DetailEntry, filled or cleared by
        /// AutoAssess. The two groups after it hold the same results for the p20 and p200 columns.
        /// </summary>
        private decimal? _avgvalue2;
        public decimal? AvgValue2
        {
            set { this._avgvalue2 = value; }
            get { return this._avgvalue2; }
        }
        private decimal? _s2;
        public decimal? S2
        {
            set { this._s2 = value; }
            get { return this._s2; }
        }
        private decimal? _cv2;
        public decimal? Cv2
        {
            set { this._cv2 = value; }
            get { return this._cv2; }
        }
        private decimal? _avgvalue20;
        public decimal? AvgValue20
        {
            set { this._avgvalue20 = value; }
            get { return this._avgvalue20; }
        }
        private decimal? _s20;
        public decimal? S20
        {
            set { this._s20 = value; }
            get { return this._s20; }
        }
        private decimal? _cv20;
        public decimal? Cv20
        {
            set { this._cv20 = value; }
            get { return this._cv20; }
        }
        private decimal? _avgvalue200;
        public decimal? AvgValue200
        {
            set { this._avgvalue200 = value; }
            get { return this._avgvalue200; }
        }
        private decimal? _s200;
        public decimal? S200
        {
            set { this._s200 = value; }
            get { return this._s200; }
        }
        private decimal? _cv200;
        public decimal? Cv200
        {
            set { this._cv200 = value; }
            get { return this._cv200; }
        }
        /// <summary>
        /// The depth results filled or cleared by AutoAssess2 from Detail2Entry. Max, min and
        /// average are rounded to 3 decimals, while S and Cv are rounded to 2.
        /// </summary>
        private decimal? _avgvaluedepth;
        public decimal? AvgValueDepth
        {
            set { this._avgvaluedepth = value; }
            get { return this._avgvaluedepth; }
        }
        private decimal? _maxvaluedepth;
        public decimal? MaxValueDepth
        {
            set { this._maxvaluedepth = value; }
            get { return this._maxvaluedepth; }
        }
        private decimal? _minvaluedepth;
        public decimal? MinValueDepth
        {
            set { this._minvaluedepth = value; }
            get { return this._minvaluedepth; }
        }
        private decimal? _sdepth;
        public decimal? SDepth
        {
            set { this._sdepth = value; }
            get { return this._sdepth; }
        }
        private decimal? _cvdepth;
        public decimal? CvDepth
        {
            set { this._cvdepth = value; }
            get { return this._cvdepth; }
        }
        /// <summary>
        /// Integer flags or counters that start at 0. This class only stores them and never changes
        /// them itself.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            set { this._upload = value; }
            get { return this._upload; }
        }
        private int _download = 0;
        public int Download
        {
            set { this._download = value; }
            get { return this._download; }
        }
        /// <summary>
        /// From here on, each property writes the same backing field as its plain counterpart and
        /// then calls OnPropertyChanged with its own P-prefixed name, not the plain name. Setting
        /// TestSerialID raises nothing, while setting PTestSerialID raises "PTestSerialID".
        /// </summary>
        public String PTestSerialID
        {
            set { this._testserialid = value; OnPropertyChanged("PTestSerialID"); }
            get { return this._testserialid; }
        }
        public String POperator
        {
            set { this._operator = value; OnPropertyChanged("POperator"); }
            get { return this._operator; }
        }
        public DateTime POperateTime
        {
            set { this._operatetime = value; OnPropertyChanged("POperateTime"); }
            get { return this._operatetime; }
        }
        public DateTime? PTestDate
        {
            set { this._testdate = value; OnPropertyChanged("PTestDate"); }
            get { return this._testdate; }
        }
        public String PMainDevice
        {
            set { this._maindevice = value; OnPropertyChanged("PMainDevice"); }
            get { return this._maindevice; }
        }
        public String PJudgementBasis
        {
            set { this._judgementbasis = value; OnPropertyChanged("PJudgementBasis"); }
            get { return this._judgementbasis; }
        }
        public String PConclusion
        {
            set { this._conclusion = value; OnPropertyChanged("PConclusion"); }
            get { return this._conclusion; }
        }
        public String PRemark
        {
            set { this._remark = value; OnPropertyChanged("PRemark"); }
            get { return this._remark; }
        }
        public String PSampleCode
        {
            set { this._samplecode = value; OnPropertyChanged("PSampleCode"); }
            get { return this._samplecode; }
        }
        public String PSampleDesc
        {
            set { this._sampledesc = value; OnPropertyChanged("PSampleDesc"); }
            get { return this._sampledesc; }
        }
        public decimal? PReprQuantity
        {
            set { this._reprquantity = value; OnPropertyChanged("PReprQuantity"); }
            get { return this._reprquantity; }
        }
        public String PUnit
        {
            set { this._unit = value; OnPropertyChanged("PUnit"); }
            get { return this._unit; }
        }
        public String PSampleOrigin
        {
            set { this._sampleorigin = value; OnPropertyChanged("PSampleOrigin"); }
            get { return this._sampleorigin; }
        }
        public String PSmplPlace
        {
            set { this._smplplace = value; OnPropertyChanged("PSmplPlace"); }
            get { return this._smplplace; }
        }
        public String PProjPos
        {
            set { this._projpos = value; OnPropertyChanged("PProjPos"); }
            get { return this._projpos; }
        }
        public bool PTestMethod
        {
            set { this._testmethod = value; OnPropertyChanged("PTestMethod"); }
            get { return this._testmethod; }
        }
        public decimal? PAvgValue2
        {
            set { this._avgvalue2 = value; OnPropertyChanged("PAvgValue2"); }
            get { return this._avgvalue2; }
        }
        public decimal? PS2
        {
            set { this._s2 = value; OnPropertyChanged("PS2"); }
            get { return this._s2; }
        }
        public decimal? PCv2
        {
            set { this._cv2 = value; OnPropertyChanged("PCv2"); }
            get { return this._cv2; }
        }
        public decimal? PAvgValue20
        {
            set { this._avgvalue20 = value; OnPropertyChanged("PAvgValue20"); }
            get { return this._avgvalue20; }
        }
        public decimal? PS20
        {
            set { this._s20 = value; OnPropertyChanged("PS20"); }
            get { return this._s20; }
        }
        public decimal? PCv20
        {
            set { this._cv20 = value; OnPropertyChanged("PCv20"); }
            get { return this._cv20; }
        }
        public decimal? PAvgValue200
        {
            set { this._avgvalue200 = value; OnPropertyChanged("PAvgValue200"); }
            get { return this._avgvalue200; }
        }
        public decimal? PS200
        {
            set { this._s200 = value; OnPropertyChanged("PS200"); }
            get { return this._s200; }
        }
        public decimal? PCv200
        {
            set { this._cv200 = value; OnPropertyChanged("PCv200"); }
            get { return this._cv200; }
        }
        public decimal? PAvgValueDepth
        {
            set { this._avgvaluedepth = value; OnPropertyChanged("PAvgValueDepth"); }
            get { return this._avgvaluedepth; }
        }
        public decimal? PMaxValueDepth
        {
            set { this._maxvaluedepth = value; OnPropertyChanged("PMaxValueDepth"); }
            get { return this._maxvaluedepth; }
        }
        public decimal? PMinValueDepth
        {
            set { this._minvaluedepth = value; OnPropertyChanged("PMinValueDepth"); }
            get { return this._minvaluedepth; }
        }
        public decimal? PSDepth
        {
            set { this._sdepth = value; OnPropertyChanged("PSDepth"); }
            get { return this._sdepth; }
        }
        public decimal? PCvDepth
        {
            set { this._cvdepth = value; OnPropertyChanged("PCvDepth"); }
            get { return this._cvdepth; }
        }
        public int PUpload
        {
            set { this._upload = value; OnPropertyChanged("PUpload"); }
            get { return this._upload; }
        }
        public int PDownload
        {
            set { this._download = value; OnPropertyChanged("PDownload"); }
            get { return this._download; }
        }
        /// <summary>
        /// Rows whose nullable p2, p20 and p200 values feed AutoAssess. Rows with a null in a
        /// column are skipped for that column only.
        /// </summary>
        private List<Test130401DetailEntry> detailEntry;
        public List<Test130401DetailEntry> DetailEntry
        {
            set { this.detailEntry = value; }
            get { return this.detailEntry; }
        }
        private List<Test130401Detail2Entry> detail2Entry;
        public List<Test130401Detail2Entry> Detail2Entry
        {
            set { this.detail2Entry = value; }
            get { return this.detail2Entry; }
        }
        /// <summary>
        /// Appends one blank row to DetailEntry, numbered as the next position, and then asks any
        /// RefreshData subscriber to redraw.
        /// </summary>
        public void AddNewRow()
        {
            // The cap check comes first, so a full list is left unchanged and RefreshData is not
            // called.
            if (this.DetailEntry.Count >= DETAIL_COUNT)
                return;
            Test130401DetailEntry detail = new Test130401DetailEntry();
            // Serial numbers start at 1: with 3 rows already present, the new row gets TestSerial
            // 4. The number comes from the current Count, not from the existing serials.
            detail.TestSerial = this.DetailEntry.Count + 1;
            this.DetailEntry.Add(detail);
            // RefreshData may have no subscriber, so it is checked for null before it is invoked.
            if (RefreshData != null)
                RefreshData();
        }
        /// <summary>
        /// Same steps as AddNewRow, but for Detail2Entry, whose rows supply the Depth values used
        /// by AutoAssess2. It shares the same DETAIL_COUNT cap.
        /// </summary>
        public void AddNewRow2()
        {
            if (this.Detail2Entry.Count >= DETAIL_COUNT)
                return;
            Test130401Detail2Entry detail = new Test130401Detail2Entry();
            detail.TestSerial = this.Detail2Entry.Count + 1;
            this.Detail2Entry.Add(detail);
            if (RefreshData != null)
                RefreshData();
        }
        /// <summary>
        /// Computes the average, S and Cv for each of the p2, p20 and p200 columns of DetailEntry,
        /// one column at a time. It then calls RefreshData once at the end. Any exception is logged
        /// and thrown again to the caller, so a failure partway through leaves the earlier columns
        /// already updated.
        /// </summary>
        public void AutoAssess()
        {
            try
            {
                // Only non-null p2 values take part. For example, rows holding 5, null and 7 give
                // the list {5, 7}. If every row is null, the list is empty and all three p2
                // results are cleared.
                List<decimal> listp2 = DetailEntry.Where(item => item.p2 != null).Select(item => item.p2.Value).ToList();
                if (listp2.Count > 0)
                {
                    // AutoAvg is called once to check for null and again to get the value, and the
                    // result is rounded to 2 decimals. It is written through PAvgValue2, so the
                    // next line sees the rounded average.
                    PAvgValue2 = Utlity.TestCalculate.AutoAvg(listp2) == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoAvg(listp2).Value, 2);
                    // S is computed from the raw values and the already rounded average, not the
                    // unrounded one. If either AutoS or the average gives null, PS2 becomes null.
                    PS2 = Utlity.TestCalculate.AutoS(listp2, PAvgValue2) == null ? (decimal?)null : (PAvgValue2 == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoS(listp2, PAvgValue2).Value, 2));
                    // Cv uses the rounded S and the rounded average set on the two lines above, so
                    // these three assignments must stay in this order.
                    PCv2 = Utlity.TestCalculate.AutoCv(PS2, PAvgValue2) == null ? (decimal?)null : (PS2 == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoCv(PS2, PAvgValue2).Value, 2));
                }
                else { PAvgValue2 = null; PS2 = null; PCv2 = null; }

                // The p20 column repeats the p2 steps on its own list. An empty list clears only
                // the three p20 results and leaves the p2 results as already set.
                List<decimal> listp20 = DetailEntry.Where(item => item.p20 != null).Select(item => item.p20.Value).ToList();
                if (listp20.Count > 0)
                {
                    PAvgValue20 = Utlity.TestCalculate.AutoAvg(listp20) == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoAvg(listp20).Value, 2);
                    PS20 = Utlity.TestCalculate.AutoS(listp20, PAvgValue20) == null ? (decimal?)null : (PAvgValue20 == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoS(listp20, PAvgValue20).Value, 2));
                    PCv20 = Utlity.TestCalculate.AutoCv(PS20, PAvgValue20) == null ? (decimal?)null : (PS20 == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoCv(PS20, PAvgValue20).Value, 2));
                }
                else { PAvgValue20 = null; PS20 = null; PCv20 = null; }

                // The p200 column repeats the same steps with its own three results.
                List<decimal> listp200 = DetailEntry.Where(item => item.p200 != null).Select(item => item.p200.Value).ToList();
                if (listp200.Count > 0)
                {
                    PAvgValue200 = Utlity.TestCalculate.AutoAvg(listp200) == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoAvg(listp200).Value, 2);
                    PS200 = Utlity.TestCalculate.AutoS(listp200, PAvgValue200) == null ? (decimal?)null : (PAvgValue200 == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoS(listp200, PAvgValue200).Value, 2));
                    PCv200 = Utlity.TestCalculate.AutoCv(PS200, PAvgValue200) == null ? (decimal?)null : (PS200 == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoCv(PS200, PAvgValue200).Value, 2));
                }
                else { PAvgValue200 = null; PS200 = null; PCv200 = null; }

                // Runs only when all three columns have finished without an exception, and it runs
                // once rather than once per column.
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // The message and stack trace are written to the shared log before the exception
                // is thrown again to the caller.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// Computes max, min, average, S and Cv of the Depth values in Detail2Entry. Unlike
        /// AutoAssess it does not invoke RefreshData, so callers only get the change notifications
        /// raised by the P setters. Errors are logged and thrown again in the same way as in
        /// AutoAssess.
        /// </summary>
        public void AutoAssess2()
        {
            try
            {
                // Rows with a null Depth are skipped. If no row has a depth, all five depth
                // results are set to null instead of being computed.
                List<decimal> list = Detail2Entry.Where(item => item.Depth != null).Select(item => item.Depth.Value).ToList();
                if (list.Count > 0)
                {
                    // Max and min come straight from the list through LINQ and are rounded to 3
                    // decimals. The list is known to be non-empty here, so Max and Min cannot
                    // throw for lack of elements.
                    PMaxValueDepth = Utlity.DataConvert.RoundNumeric(list.Max(), 3);
                    PMinValueDepth = Utlity.DataConvert.RoundNumeric(list.Min(), 3);
                    // The average is rounded to 3 decimals, one more than the 2 used by
                    // AutoAssess, and that rounded value is what S and Cv below are computed from.
                    PAvgValueDepth = Utlity.TestCalculate.AutoAvg(list) == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoAvg(list).Value, 3);
                    // S is rounded to 2 decimals even though the depth average uses 3. It becomes
                    // null when AutoS or the average is null.
                    PSDepth = Utlity.TestCalculate.AutoS(list, PAvgValueDepth) == null ? (decimal?)null : (PAvgValueDepth == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoS(list, PAvgValueDepth).Value, 2));
                    PCvDepth = Utlity.TestCalculate.AutoCv(PSDepth, PAvgValueDepth) == null ? (decimal?)null : (PSDepth == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(Utlity.TestCalculate.AutoCv(PSDepth, PAvgValueDepth).Value, 2));
                }
                else { PMaxValueDepth = null; PMinValueDepth = null; PAvgValueDepth = null; PSDepth = null; PCvDepth = null; }
            }
            catch (Exception ex)
            {
                // Same logging as in AutoAssess, and the exception is thrown again so the caller
                // still sees the failure.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
