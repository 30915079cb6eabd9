/*
 * Serializable record for a graded crushed stone test. It owns up to DETAIL1_COUNT detail rows and
 * derives an average, S and Cv from their Fbreak values. Each header value has two properties over
 * one backing field: the plain one assigns silently, while its P-prefixed twin assigns and raises
 * OnPropertyChanged with the P name. AddNewRow appends numbered rows and AutoAssess recomputes the
 * statistics, and both end by invoking RefreshData when it is set. AutoAssess writes through the P
 * properties in order, so each later step uses the already-rounded earlier result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 13-3-2级配碎石试验
    /// </summary>
    [Serializable]
    public class Test130302Entry: BaseEntry
    {
        /// <summary>
        /// Upper bound on detail rows; AddNewRow ignores calls once the list holds this many.
        /// </summary>
        public const int DETAIL1_COUNT = 10;

        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Shared with POperateTime; defaults to the creation time.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private decimal? _reprquantity;
        private string _unit;
        private string _sampleorigin;
        private string _smplplace;
        private string _projpos;
        /// <summary>
        /// _avgvalue, _s and _cv hold the AutoAssess results and stay null until it finds at least
        /// one Fbreak value.
        /// </summary>
        private decimal? _avgvalue;
        private decimal? _s;
        private decimal? _cv;
        private int _upload = 0;
        private int _download = 0;
        #region 成员变量
        List<Test130302DetailEntry> detailEntry;
        #endregion

        #region 构造函数
        public Test130302Entry()
            : base()
        {
            // Starts empty so AddNewRow and AutoAssess can read Count and enumerate the list,
            // unless a caller assigns null through DetailEntry.
            detailEntry = new List<Test130302DetailEntry>();
        }
        #endregion

        #region property
        public string  TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public string  Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        public DateTime  OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        public string  MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        public string  JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        public string  Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }
        public string  Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public string  SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        public string  SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        public decimal?  ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }
        public string  Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public string  SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; }
        }
        public string  SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        public string  ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        public decimal?  AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }
        public decimal?  S
        {
            // Silent accessor for the standard deviation field; AutoAssess writes it through PS
            // instead, which notifies.
            get { return _s; }
            set { _s = value; }
        }
        public decimal?  Cv
        {
            get { return _cv; }
            set { _cv = value; }
        }
        public  int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        //父表
        public string  PTestSerialID
        {
            // From here on, each P property reads and writes the same field as its plain
            // counterpart, so setting PTestSerialID also changes TestSerialID. Only these P
            // setters raise OnPropertyChanged.
            get { return _testserialid; }
            set { _testserialid = value; OnPropertyChanged("PTestSerialID"); }
        }
        public string  POperator
        {
            get { return _operator; }
            set { _operator = value; OnPropertyChanged("POperator"); }
        }
        public DateTime  POperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; OnPropertyChanged("POperateTime"); }
        }
        public DateTime? PTestDate
        {
            get { return _testdate; }
            set { _testdate = value; OnPropertyChanged("PTestDate"); }
        }
        public string  PMainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; OnPropertyChanged("PMainDevice"); }
        }
        public string  PJudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; OnPropertyChanged("PJudgementBasis"); }
        }
        public string  PConclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; OnPropertyChanged("PConclusion"); }
        }
        public string  PRemark
        {
            get { return _remark; }
            set { _remark = value; OnPropertyChanged("PRemark"); }
        }
        public string  PSampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("PSampleCode"); }
        }
        public string  PSampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("PSampleDesc"); }
        }
        public decimal?  PReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; OnPropertyChanged("PReprQuantity"); }
        }
        public string  PUnit
        {
            get { return _unit; }
            set { _unit = value; OnPropertyChanged("PUnit"); }
        }
        public string  PSampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; OnPropertyChanged("PSampleOrigin"); }
        }
        public string  PSmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("PSmplPlace"); }
        }
        public string  PProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("PProjPos"); }
        }
        public decimal?  PAvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; OnPropertyChanged("PAvgValue"); }
        }
        public decimal?  PS
        {
            get { return _s; }
            set { _s = value; OnPropertyChanged("PS"); }
        }
        public decimal?  PCv
        {
            get { return _cv; }
            set { _cv = value; OnPropertyChanged("PCv"); }
        }
        public int PUpload
        {
            get { return _upload; }
            set { _upload = value; OnPropertyChanged("PUpload"); }
        }
        public int PDownload
        {
            get { return _download; }
            set { _download = value; OnPropertyChanged("PDownload"); }
        }

        public List<Test130302DetailEntry> DetailEntry
        {
            // The list is exposed directly, so rows added by callers do not pass through the
            // DETAIL1_COUNT check in AddNewRow.
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion
        /// <summary>
        /// 添加新的行
        /// </summary>
        public void AddNewRow()
        {
            // Returns silently at the limit: with 10 rows present, nothing is added and
            // RefreshData is not called.
            if (DetailEntry.Count >= DETAIL1_COUNT)
                return;
            Test130302DetailEntry dataEntry = new Test130302DetailEntry();
            // Serial numbers follow the list size, so an empty list gets 1 and a list of 3 gets 4.
            dataEntry.TestSerial = DetailEntry.Count  + 1;
            DetailEntry.Add(dataEntry);
            // The callback runs only after the row is in the list, so a refresh sees the new row.
            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// 自动计算平均值 V估、标准偏差
        /// </summary>
        public void AutoAssess()
        {
            try
            {
                // Rows without an Fbreak value are skipped. For example, Fbreak values 1.2, null
                // and 1.5 give a list of two, so the statistics cover only entered rows.
                List<decimal> list = DetailEntry.Where(item => item.Fbreak.HasValue)
                    .Select(item => item.Fbreak.Value).ToList();
                if (list.Count > 0)
                {
                    decimal? avg = TestCalculate.AutoAvg(list);//计算平均值 
                    // The average is stored through PAvgValue before S is computed, so AutoS
                    // receives the rounded average rather than the raw one. A null result is
                    // stored as null.
                    PAvgValue = avg == null ? avg : DataConvert.RoundNumricEffective(avg.Value, 3);//角值规则:计算平均值-修约(3) 

                    decimal? s = TestCalculate.AutoS(list, PAvgValue);//计算标准差 
                    // S is rounded with 1 only when both it and the average are present; otherwise
                    // the raw s, possibly null, is stored.
                    PS = s == null || PAvgValue==null? s : DataConvert.RoundNumeric(s.Value, 1);//角值规则:计算标准差-修约 

                    // Cv is computed from the rounded PS and PAvgValue, so its value depends on
                    // the rounding applied in the two steps above.
                    decimal? cv = TestCalculate.AutoCv(PS, PAvgValue);//计算变异系数 
                    PCv = cv == null||PS==null? cv : DataConvert.RoundNumeric(cv.Value, 1);//角值规则:计算变异系数-修约 
                }
                else
                {
                    // With no Fbreak values, all three results are cleared so statistics from an
                    // earlier run do not remain.
                    PAvgValue = null;
                    PS = null;
                    PCv = null;
                }

                // Runs on both branches, after all three results have been written.
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // Errors from the calculation or rounding are logged with their stack trace and
                // thrown again. The caller sees the failure, and any results already written keep
                // their new values.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
