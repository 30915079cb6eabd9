/*
 * Holds the header of one tear-strength test, its detail rows, and the summary statistics derived
 * from them. Every header field has a plain property that only stores and a P-prefixed property
 * that stores and then calls OnPropertyChanged with its own name; both read and write the same
 * private field. AddNewRow appends numbered rows up to DETAIL1_COUNT. AutoAssess reduces the rows'
 * PmUnitArea values to an average, a standard deviation and a coefficient of variation, written
 * through the P properties. Both methods end by invoking RefreshData when a handler is attached,
 * and AutoAssess logs any exception before rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 土工布及其有关产品顺丝方向撕破强力实验主表
    /// </summary>
    [Serializable]
    public class Test130501Entry : BaseEntry
    {
        /// <summary>
        /// 明细行最大数量
        /// </summary>
        public const int DETAIL1_COUNT = 10;

        // Fields...
        private string _testserialid;
        /// <summary>
        /// Each private field below backs two properties, a plain one and a P-prefixed one, so a
        /// write through either is visible through both.
        /// </summary>
        private string _operator;
        /// <summary>
        /// Set when the entry is constructed, so a new entry carries its creation time until
        /// OperateTime or POperateTime is assigned.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Unlike OperateTime, this is nullable, so the test date can stay unset.
        /// </summary>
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
        /// These three results are written only by AutoAssess and become null together when no row
        /// has a PmUnitArea value.
        /// </summary>
        private decimal? _avgvalue;
        private decimal? _s;
        private decimal? _cv;
        /// <summary>
        /// Both flags start at 0; the property comments give 0 as not yet uploaded or downloaded
        /// and 1 as done.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;
        /// <summary>
        /// Created in the constructor; the DetailEntry setter can swap in another list, and
        /// AddNewRow and AutoAssess work on whichever list is current.
        /// </summary>
        private List<Test130501DetailEntry> detailEntry;

        /// <summary>
        /// The list starts empty, so AutoAssess on a new entry takes the no-data branch and clears
        /// the statistics.
        /// </summary>
        public Test130501Entry()
        {
           detailEntry = new List<Test130501DetailEntry>();
        }

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperateTime
        {
            get
            {
                return _operatetime;
            }
            set
            {
                _operatetime = value;
            }
        }
        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            get
            {
                return _testdate;
            }
            set
            {
                _testdate = value;
            }
        }
        /// <summary>
        /// 试验机
        /// </summary>
        public string MainDevice
        {
            get
            {
                return _maindevice;
            }
            set
            {
                _maindevice = value;
            }
        }
        /// <summary>
        /// 判定依据
        /// </summary>
        public string JudgementBasis
        {
            get
            {
                return _judgementbasis;
            }
            set
            {
                _judgementbasis = value;
            }
        }
        /// <summary>
        /// 结论
        /// </summary>
        public string Conclusion
        {
            get
            {
                return _conclusion;
            }
            set
            {
                _conclusion = value;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
            }
        }
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get
            {
                return _samplecode;
            }
            set
            {
                _samplecode = value;
            }
        }
        /// <summary>
        /// 样品说明
        /// </summary>
        public string SampleDesc
        {
            get
            {
                return _sampledesc;
            }
            set
            {
                _sampledesc = value;
            }
        }
        /// <summary>
        /// 代表试样
        /// </summary>
        public decimal? ReprQuantity
        {
            get
            {
                return _reprquantity;
            }
            set
            {
                _reprquantity = value;
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }
        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get
            {
                return _sampleorigin;
            }
            set
            {
                _sampleorigin = value;
            }
        }
        /// <summary>
        /// 样品部位
        /// </summary>
        public string SmplPlace
        {
            get
            {
                return _smplplace;
            }
            set
            {
                _smplplace = value;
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
        /// 撕破强力平均值
        /// </summary>
        public decimal? AvgValue
        {
            get
            {
                return _avgvalue;
            }
            set
            {
                _avgvalue = value;
            }
        }
        /// <summary>
        /// 撕破强力标准偏差
        /// </summary>
        public decimal? S
        {
            get
            {
                return _s;
            }
            set
            {
                _s = value;
            }
        }
        /// <summary>
        /// 撕破强力偏差系数
        /// </summary>
        public decimal? Cv
        {
            get
            {
                return _cv;
            }
            set
            {
                _cv = value;
            }
        }
        /// <summary>
        /// 数据上传标志（0=未上传，1=已上传）
        /// </summary>
        public int Upload
        {
            get
            {
                return _upload;
            }
            set
            {
                _upload = value;
            }
        }
        /// <summary>
        /// 数据下载标志（0=未下载，1=已下载）
        /// </summary>
        public int Download
        {
            get
            {
                return _download;
            }
            set
            {
                _download = value;
            }
        }

        // Properties...

        /// <summary>
        /// 试验编号
        /// </summary>
        public string PTestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                // Each P setter notifies with its own property name; the plain properties above
                // write the same fields without notifying, so changes made through them are not
                // announced.
                OnPropertyChanged("PTestSerialID");
            }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string POperator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
                OnPropertyChanged("POperator");
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime POperateTime
        {
            get
            {
                return _operatetime;
            }
            set
            {
                _operatetime = value;
                OnPropertyChanged("POperateTime");
            }
        }
        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? PTestDate
        {
            get
            {
                return _testdate;
            }
            set
            {
                _testdate = value;
                OnPropertyChanged("PTestDate");
            }
        }
        /// <summary>
        /// 试验机
        /// </summary>
        public string PMainDevice
        {
            get
            {
                return _maindevice;
            }
            set
            {
                _maindevice = value;
                OnPropertyChanged("PMainDevice");
            }
        }
        /// <summary>
        /// 判定依据
        /// </summary>
        public string PJudgementBasis
        {
            get
            {
                return _judgementbasis;
            }
            set
            {
                _judgementbasis = value;
                OnPropertyChanged("PJudgementBasis");
            }
        }
        /// <summary>
        /// 结论
        /// </summary>
        public string PConclusion
        {
            get
            {
                return _conclusion;
            }
            set
            {
                _conclusion = value;
                OnPropertyChanged("PConclusion");
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string PRemark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
                OnPropertyChanged("PRemark");
            }
        }
        /// <summary>
        /// 样品编号
        /// </summary>
        public string PSampleCode
        {
            get
            {
                return _samplecode;
            }
            set
            {
                _samplecode = value;
                OnPropertyChanged("PSampleCode");
            }
        }
        /// <summary>
        /// 样品说明
        /// </summary>
        public string PSampleDesc
        {
            get
            {
                return _sampledesc;
            }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("PSampleDesc");
            }
        }
        /// <summary>
        /// 代表试样
        /// </summary>
        public decimal? PReprQuantity
        {
            get
            {
                return _reprquantity;
            }
            set
            {
                _reprquantity = value;
                OnPropertyChanged("PReprQuantity");
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string PUnit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
                OnPropertyChanged("PUnit");
            }
        }
        /// <summary>
        /// 样品来源
        /// </summary>
        public string PSampleOrigin
        {
            get
            {
                return _sampleorigin;
            }
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("PSampleOrigin");
            }
        }
        /// <summary>
        /// 样品部位
        /// </summary>
        public string PSmplPlace
        {
            get
            {
                return _smplplace;
            }
            set
            {
                _smplplace = value;
                OnPropertyChanged("PSmplPlace");
            }
        }
        /// <summary>
        /// 工程部位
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
                OnPropertyChanged("PProjPos");
            }
        }
        /// <summary>
        /// 撕破强力平均值
        /// </summary>
        public decimal? PAvgValue
        {
            get
            {
                return _avgvalue;
            }
            set
            {
                _avgvalue = value;
                OnPropertyChanged("PAvgValue");
            }
        }
        /// <summary>
        /// 撕破强力标准偏差
        /// </summary>
        public decimal? PS
        {
            get
            {
                return _s;
            }
            set
            {
                _s = value;
                OnPropertyChanged("PS");
            }
        }
        /// <summary>
        /// 撕破强力偏差系数
        /// </summary>
        public decimal? PCv
        {
            get
            {
                return _cv;
            }
            set
            {
                _cv = value;
                OnPropertyChanged("PCv");
            }
        }
        /// <summary>
        /// 数据上传标志（0=未上传，1=已上传）
        /// </summary>
        public int PUpload
        {
            get
            {
                return _upload;
            }
            set
            {
                _upload = value;
                OnPropertyChanged("PUpload");
            }
        }
        /// <summary>
        /// 数据下载标志（0=未下载，1=已下载）
        /// </summary>
        public int PDownload
        {
            get
            {
                return _download;
            }
            set
            {
                _download = value;
                OnPropertyChanged("PDownload");
            }
        }

        // collections...
        /// <summary>
        /// 撕破强力实验详细（组）集合
        /// </summary>
        public List<Test130501DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            set
            {
                detailEntry = value;
            }
        }
      
        /// <summary>
        /// 增加明细行
        /// </summary>
        public void AddNewRow()
        {
            // Adding stops at DETAIL1_COUNT (10) rows, so while rows are only added here,
            // TestSerial values stay within 1 to 10.
            if (DetailEntry.Count >= DETAIL1_COUNT)
                return;

            Test130501DetailEntry tmp = new Test130501DetailEntry();
            // The serial is one more than the current count: the first row gets 1, the fourth gets
            // 4.
            tmp.TestSerial = DetailEntry.Count + 1;
            DetailEntry.Add(tmp);

            // RefreshData is null when no handler is attached, hence the check before invoking it.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 统计撕破强力实验参数
        /// </summary>
        public void AutoAssess()
        {
            try
            {
                // Rows with a null PmUnitArea are skipped rather than counted as zero; with three
                // rows of which one is empty, the statistics cover two values.
                List<decimal> allValues = DetailEntry.Where(item => item.PmUnitArea != null).Select(item => item.PmUnitArea.Value).ToList();

                // 撕破强度
                if (allValues.Count > 0)
                {
                    // Order matters here: the deviation is computed from the already rounded
                    // average, and the coefficient from the rounded deviation and average, so each
                    // rounding carries into the next statistic.
                    decimal? avgValue = Utlity.TestCalculate.AutoAvg(allValues);
                    // A null average passes through unrounded; otherwise RoundNumeric is called
                    // with 1 as the places argument.
                    this.PAvgValue = avgValue == null ? avgValue : Utlity.DataConvert.RoundNumeric(avgValue.Value, 1);
                    decimal? sValue = Utlity.TestCalculate.AutoS(allValues, this.PAvgValue);
                    // The deviation is rounded with 2 only when both it and the average exist;
                    // otherwise AutoS's result is stored as returned.
                    this.PS = (sValue != null && this.PAvgValue != null) ? Utlity.DataConvert.RoundNumeric(sValue.Value, 2) : sValue;
                    decimal? cvValue = Utlity.TestCalculate.AutoCv(this.PS, this.PAvgValue);
                    // Same pattern for the coefficient: it is rounded with 2 when it and PS are
                    // both non-null, and otherwise the helper's result is kept.
                    this.PCv = (cvValue != null && this.PS != null) ? Utlity.DataConvert.RoundNumeric(cvValue.Value, 2) : cvValue;
                }
                else
                {
                    // With no usable values, all three statistics are cleared, so results from an
                    // earlier run do not remain.
                    this.PAvgValue = null;
                    this.PS = null;
                    this.PCv = null;
                }
                // Runs on both branches, so the view is refreshed whether the statistics were set
                // or cleared.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Message and stack trace are logged first, then the exception goes back to the
                // caller, so the failure is both recorded and still propagated.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
