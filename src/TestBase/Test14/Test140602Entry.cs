/*
 * Holds one serializable test record derived from BaseEntry: header fields, a list of
 * Test140602DetailEntry rows, and the result values L50, CaliDepth, AvgValue, S and Cv. The plain
 * result properties write fields silently, while their P-prefixed twins write the same fields and
 * then call OnPropertyChanged. The OnValueChangedCals override reacts to the name "PL50" by
 * pushing the value into every row and recomputing PCaliDepth. AutoAssess turns the rows'
 * PAvgStruDepth values into an average, a standard deviation and Cv. After each of these steps,
 * the optional RefreshData callback runs, and rows created by AddNewRow receive the same callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140602Entry : BaseEntry
    {
        /// <summary>
        /// The list is created here so that AddNewRow and the loops always find a list. If
        /// DetailEntry is later set to null, those loops will throw.
        /// </summary>
        public Test140602Entry()
        {
            detailEntry = new List<Test140602DetailEntry>();
        }

        /// <summary>
        /// Chaining to this() creates the detail list before the callback is stored. RefreshData is
        /// inherited from BaseEntry, and it stays null when the parameterless constructor is used.
        /// </summary>
        public Test140602Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        #region Model
        private string _testserialid;
        private string _operator;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _projpos;
        private string _mixturename;
        private string _gradationtype;
        private DateTime? _consdate;
        private decimal? _l50;
        private decimal? _calidepth;
        private decimal? _avgvalue;
        private decimal? _s;
        private decimal? _cv;
        /// <summary>
        /// Upload and Download start at 0 and are only stored here.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;

        /// <summary>
        /// 任务单编号
        /// </summary>

        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }

        /// <summary>
        /// Initialised at construction, so a new record carries its creation time until OperateTime
        /// is overwritten.
        /// </summary>
        DateTime _operatetime = DateTime.Now;//操作时间
        /// <summary>
        /// 操作数据时的时间
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        /// <summary>
        /// 测试日期
        /// </summary>
        public DateTime? TestDate
        {
            set { _testdate = value; }
            get { return _testdate; }
        }
        /// <summary>
        /// 主要设备
        /// </summary>
        public string MainDevice
        {
            set { _maindevice = value; }
            get { return _maindevice; }
        }
        /// <summary>
        /// 判定依据
        /// </summary>
        public string JudgementBasis
        {
            set { _judgementbasis = value; }
            get { return _judgementbasis; }
        }
        /// <summary>
        /// 检测结论
        /// </summary>
        public string Conclusion
        {
            set { _conclusion = value; }
            get { return _conclusion; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            set { _samplecode = value; }
            get { return _samplecode; }
        }
        /// <summary>
        /// 样品描述
        /// </summary>
        public string SampleDesc
        {
            set { _sampledesc = value; }
            get { return _sampledesc; }
        }
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            set { _projpos = value; }
            get { return _projpos; }
        }
        /// <summary>
        /// 混合料类型
        /// </summary>
        public string MixtureName
        {
            set { _mixturename = value; }
            get { return _mixturename; }
        }
        /// <summary>
        /// 级配类型
        /// </summary>
        public string GradationType
        {
            set { _gradationtype = value; }
            get { return _gradationtype; }
        }
        /// <summary>
        /// 施工日期
        /// </summary>
        public DateTime? ConsDate
        {
            set { _consdate = value; }
            get { return _consdate; }
        }
        /// <summary>
        /// L50
        /// </summary>
        public decimal? L50
        {
            set { _l50 = value; }
            get { return _l50; }
        }
        /// <summary>
        /// 标定深度
        /// </summary>
        public decimal? CaliDepth
        {
            set { _calidepth = value; }
            get { return _calidepth; }
        }
        /// <summary>
        /// 测区代表值
        /// </summary>
        public decimal? AvgValue
        {
            set { _avgvalue = value; }
            get { return _avgvalue; }
        }
        /// <summary>
        /// 标准差
        /// </summary>
        public decimal? S
        {
            set { _s = value; }
            get { return _s; }
        }
        /// <summary>
        /// Cv
        /// </summary>
        public decimal? Cv
        {
            set { _cv = value; }
            get { return _cv; }
        }
        #endregion Model

        #region 扩展
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #endregion

        #region PModel

        /// <summary>
        /// PL50 shares _l50 with L50, but only this setter raises a notification. Writes through
        /// L50 therefore notify no one.
        /// </summary>
        public decimal? PL50
        {
            set
            {
                _l50 = value;
                OnPropertyChanged("PL50");
            }
            get { return _l50; }
        }

        /// <summary>
        /// PCaliDepth is normally written by OnValueChangedCals, so a value set here directly is
        /// replaced the next time PL50 changes.
        /// </summary>
        public decimal? PCaliDepth
        {
            set
            {
                _calidepth = value;
                OnPropertyChanged("PCaliDepth");
            }
            get { return _calidepth; }
        }

        public decimal? PAvgValue
        {
            set
            {
                _avgvalue = value;
                OnPropertyChanged("PAvgValue");
            }
            get { return _avgvalue; }
        }

        public decimal? PS
        {
            set
            {
                _s = value;
                OnPropertyChanged("PS");
            }
            get { return _s; }
        }

        public decimal? PCv
        {
            set
            {
                _cv = value;
                OnPropertyChanged("PCv");
            }
            get { return _cv; }
        }

        /// <summary>
        /// Returns 1000 / l50; for example, l50 = 8 gives 125. A zero input would throw
        /// DivideByZeroException, which is why the caller checks for 0 first and rounds the result
        /// to 0 decimals.
        /// </summary>
        Func<decimal, decimal> GetCaliDepth = new Func<decimal, decimal>(l50 =>
        {
            return 1000 / l50;
        });
        #endregion PModel

        private List<Test140602DetailEntry> detailEntry;
        public List<Test140602DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// Returns silently once the row count reaches MAX_DETAIL, so no row is added beyond that
        /// limit.
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= MAX_DETAIL)
                return;
            Test140602DetailEntry entry = new Test140602DetailEntry();
            // The serial number comes from the current count, not from existing serials; for
            // example, with three rows present the new row gets 4.
            entry.TestSerial = DetailEntry.Count + 1;
            entry.RefreshData = RefreshData;
            // The new row copies the record's current L50, so rows added after an L50 change start
            // with the same value the existing rows received.
            entry.L50 = L50;
            DetailEntry.Add(entry);
            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// Only the name "PL50" triggers a calculation, and every other name just leads to the
        /// refresh callback.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PL50")
                {
                    foreach (Test140602DetailEntry item in DetailEntry)
                    {
                        // Assigning through each row's PL50 setter, rather than its plain L50,
                        // lets the row raise its own notification.
                        item.PL50 = this.PL50;
                    }

                    // A null or zero L50 clears PCaliDepth instead of dividing; for example, PL50
                    // = 4 gives 1000 / 4 = 250, rounded to 0 decimals.
                    PCaliDepth = PL50 != null && PL50 != 0 ? Utlity.DataConvert.RoundNumeric(GetCaliDepth(PL50.Value),0) : (decimal?)null;
                }

                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged before rethrowing. Because throw ex
                // restarts the trace at this method, the log line is where the original trace is
                // kept.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        
        /// <summary>
        /// Recomputes the average, standard deviation and Cv from the detail rows, or clears all
        /// three when no row has a value.
        /// </summary>
        public void AutoAssess()
        {
            try
            {
                // Rows whose PAvgStruDepth is null are skipped, so they count neither toward the
                // values nor toward the list size.
                List<decimal> list = (from item in DetailEntry where item.PAvgStruDepth != null select item.PAvgStruDepth.Value).ToList();

                if (list.Count > 0)
                {
                    // The average is rounded to 1 decimal before it is stored. S and Cv are then
                    // computed from this rounded PAvgValue, so this line must run first.
                    decimal? avg = Utlity.TestCalculate.AutoAvg(list); PAvgValue = avg != null ? Utlity.DataConvert.RoundNumeric(avg.Value, 1) : avg;
                    // S is rounded to 2 decimals only when both it and PAvgValue are present;
                    // otherwise it is stored unrounded, or as null.
                    decimal? s = Utlity.TestCalculate.AutoS(list, PAvgValue); PS = s != null && PAvgValue != null ? Utlity.DataConvert.RoundNumeric(s.Value, 2) : s;
                    // Cv uses the already-rounded PS and PAvgValue, so its inputs depend on the
                    // two lines above running before it.
                    decimal? cv = Utlity.TestCalculate.AutoCv(PS, PAvgValue); PCv = cv != null && PS != null ? Utlity.DataConvert.RoundNumeric(cv.Value, 2) : cv;
                }
                else
                {
                    // Clearing all three results keeps stale values from an earlier assessment
                    // from surviving once no row has a reading.
                    PAvgValue = null;
                    PS = null;
                    PCv = null;
                }

                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

    }
}
