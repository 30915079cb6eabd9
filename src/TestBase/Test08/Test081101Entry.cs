/*
 * Header entry for an emulsified asphalt demulsification speed test that holds report and sample
 * fields and combines the break-point values of its detail rows into one result. Each field has a
 * plain storage property and a P-prefixed one that also raises OnPropertyChanged. AddNewRow
 * numbers a new row and subscribes ColAvg to the row's ColAvg event, so the row can ask for a
 * recompute. ColAvg then rebuilds PAvgBritPoint from all rows, sets a warning through SetMsg when
 * readings lie more than 3 apart, and finally calls RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 乳化沥青破乳速度试验  T0658-2005
    /// </summary>
    [Serializable]
    public class Test081101Entry : BaseEntry
    {
        #region Public Constants

        /// <summary>
        /// Public count constant; AddNewRow caps the list at MAX_DETAIL instead, and ColAvg
        /// produces a result only for one to three values.
        /// </summary>
        public const int DETAIL1_COUNT = 3;

        /// <summary>
        /// Warning shown when two break-point readings differ by more than 3; the text asks for the
        /// test to be repeated.
        /// </summary>
        private const string MSG1 = "试验结果超差，请重新试验！";

        #endregion Public Constants

        #region 私有字段

        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to construction time; unlike TestDate it is never null.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        //试样信息
        private string _samplecode;
        private string _sampledesc;
        private decimal? _reprquantity;
        private string _unit;
        private string _sampleorigin;
        private string _smplplace;
        private string _projpos;
        private string _asphtype;
        private string _asphgrade;
        private DateTime? _proddate;

        /// <summary>
        /// Backing field for the combined result, written by ColAvg through PAvgBritPoint.
        /// </summary>
        private decimal? _avgbritpoint;

        /// <summary>
        /// Int flags starting at 0; no logic here reads them.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;
        private List<Test081101DetailEntry> detailEntry;

        #endregion 私有字段

        #region Public Constructors

        public Test081101Entry()
            : base()
        {
            // The list starts empty so AddNewRow and ColAvg can use it straight away.
            detailEntry = new List<Test081101DetailEntry>();
        }

        #endregion Public Constructors

        #region 表格属性

        /// <summary>
        /// Plain storage property without change notification; PTestSerialID below writes the same
        /// field.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 操作人员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// 主要仪器
        /// </summary>
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        /// <summary>
        /// 评定依据
        /// </summary>
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        /// <summary>
        /// 经评定，本报告检验对象符合
        /// </summary>
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        #endregion 表格属性

        #region Sample

        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }

        /// <summary>
        /// Nullable decimal, left null until a quantity is entered.
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; }
        }

        /// <summary>
        /// 施工地点
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }

        /// <summary>
        /// 使用部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; }
        }

        public string AsphGrade
        {
            get { return _asphgrade; }
            set { _asphgrade = value; }
        }

        /// <summary>
        /// 出厂日期
        /// </summary>
        public DateTime? ProdDate
        {
            // Nullable; null means no production date is recorded.
            get { return _proddate; }
            set { _proddate = value; }
        }

        #endregion Sample

        #region Result

        public decimal? AvgBritPoint
        {
            // Setting this does not notify the view; ColAvg uses PAvgBritPoint so the result is
            // shown.
            get { return _avgbritpoint; }
            set { _avgbritpoint = value; }
        }

        #endregion Result

        #region 内部使用

        /// <summary>
        /// 上传否
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>
        /// 下载否
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        #endregion 内部使用

        #region Model Property

        #region Report

        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                // Store first, then notify, so handlers reading the getter see the new value; the
                // other P properties follow the same order.
                _testserialid = value;
                OnPropertyChanged("PTestSerialID");
            }
        }

        /// <summary>
        /// 操作人员
        /// </summary>
        public string POperator
        {
            get { return _operator; }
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
            get { return _operatetime; }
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
            get { return _testdate; }
            set
            {
                _testdate = value;
                OnPropertyChanged("PTestDate");
            }
        }

        /// <summary>
        /// 主要仪器
        /// </summary>
        public string PMainDevice
        {
            get { return _maindevice; }
            set
            {
                _maindevice = value;
                OnPropertyChanged("PMainDevice");
            }
        }

        /// <summary>
        /// 评定依据
        /// </summary>
        public string PJudgementBasis
        {
            get { return _judgementbasis; }
            set
            {
                _judgementbasis = value;
                OnPropertyChanged("PJudgementBasis");
            }
        }

        /// <summary>
        /// 经评定，本报告检验对象符合
        /// </summary>
        public string PConclusion
        {
            get { return _conclusion; }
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
            get { return _remark; }
            set
            {
                _remark = value;
                OnPropertyChanged("PRemark");
            }
        }

        #endregion Report

        #region Sample

        /// <summary>
        /// 样品编号
        /// </summary>
        public string PSampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                OnPropertyChanged("PSampleCode");
            }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        public string PSampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("PSampleDesc");
            }
        }

        public decimal? PReprQuantity
        {
            // Same field as ReprQuantity; setting null is allowed and still notifies.
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                OnPropertyChanged("PReprQuantity");
            }
        }

        public string PUnit
        {
            get { return _unit; }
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
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("PSampleOrigin");
            }
        }

        /// <summary>
        /// 施工地点
        /// </summary>
        public string PSmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                OnPropertyChanged("PSmplPlace");
            }
        }

        /// <summary>
        /// 使用部位
        /// </summary>
        public string PProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                OnPropertyChanged("PProjPos");
            }
        }

        /// <summary>
        /// 沥青类型
        /// </summary>
        public string PAsphType
        {
            get { return _asphtype; }
            set
            {
                _asphtype = value;
                OnPropertyChanged("PAsphType");
            }
        }

        public string PAsphGrade
        {
            get { return _asphgrade; }
            set
            {
                _asphgrade = value;
                OnPropertyChanged("PAsphGrade");
            }
        }

        /// <summary>
        /// 出厂日期
        /// </summary>
        public DateTime? PProdDate
        {
            get { return _proddate; }
            set
            {
                _proddate = value;
                OnPropertyChanged("PProdDate");
            }
        }

        #endregion Sample

        #region Result

        public decimal? PAvgBritPoint
        {
            get { return _avgbritpoint; }
            set
            {
                // ColAvg writes here, so each recompute raises PAvgBritPoint even when the value
                // is null.
                _avgbritpoint = value;
                OnPropertyChanged("PAvgBritPoint");
            }
        }

        #endregion Result

        #region 内部使用

        /// <summary>
        /// 上传否
        /// </summary>
        public int PUpload
        {
            // Same flag as Upload; this setter notifies the view.
            get { return _upload; }
            set
            {
                _upload = value;
                OnPropertyChanged("PUpload");
            }
        }

        /// <summary>
        /// 下载否
        /// </summary>
        public int PDownload
        {
            get { return _download; }
            set
            {
                _download = value;
                OnPropertyChanged("PDownload");
            }
        }

        #endregion 内部使用

        #endregion Model Property

        #region DetailEntry

        /// <summary>
        /// Replacing the list keeps its rows as given; their ColAvg events are subscribed only in
        /// AddNewRow, so rows assigned here do not start ColAvg.
        /// </summary>
        public List<Test081101DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            // A null list makes AddNewRow and ColAvg throw, since both read it without a check.
            set
            {
                detailEntry = value;
            }
        }

        public void AddNewRow()
        {
            // Stops at MAX_DETAIL; no row is added and RefreshData is not called.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            Test081101DetailEntry addnew = new Test081101DetailEntry();
            // Serials count from 1: with two rows present the new row gets 3.
            addnew.TestSerial = DetailEntry.Count + 1;
            // Subscribing the row's ColAvg event lets the row start a full recompute over all
            // rows.
            addnew.ColAvg += ColAvg;
            DetailEntry.Add(addnew);
            // Called only after the row is in the list, so the refreshed view already includes it.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion DetailEntry

        /// <summary>
        /// Replaces OverProofInfo with the given text; ColAvg passes an empty string first to reset
        /// it before checking.
        /// </summary>
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }

        /// <summary>
        /// Recomputes the result from the current rows; it can also be called directly, not only
        /// through a row's event.
        /// </summary>
        public void ColAvg()
        {
            // Resets the warning first, so readings that pass leave no earlier warning behind.
            SetMsg(string.Empty);
            // Rows without a PBritPoint are skipped; the rest keep row order, so visc[0] is the
            // first row that has a value.
            List<decimal?> visc = DetailEntry.Select(o => o.PBritPoint).Where(v => v.HasValue).ToList();

            // Stays null unless a branch below sets it; zero readings or more than three reach no
            // branch, so the result is cleared without a warning.
            decimal? britpointavg = null;
            // A single reading is taken as the result without any spread check.
            if (visc.Count == 1)
            {
                britpointavg = visc[0].Value;
            }
            else
            {
                // GetAve runs before the count is checked, and its result is used only when the
                // spread check passes.
                decimal? avgvisc = Utlity.TestCalculate.GetAve(visc);

                if (visc.Count == 2)
                {
                    // Two readings: 100 and 104 differ by 4, above 3, so the warning is set and
                    // nothing is kept; 100 and 103 differ by exactly 3 and are accepted.
                    if (Math.Abs(visc[0].Value - visc[1].Value) > 3)
                    {
                        this.SetMsg(MSG1);
                        britpointavg = null;
                    }
                    else
                    {
                        britpointavg = avgvisc;
                    }
                }
                else if (visc.Count == 3)
                {
                    // With three readings every pair is checked and the first pair found more than
                    // 3 apart sets the warning; 100, 102 and 103 pass and the GetAve result is
                    // used, while 100, 102 and 104 fail on the first and third.
                    if (Math.Abs(visc[0].Value - visc[1].Value) > 3)
                    {
                        this.SetMsg(MSG1);
                        britpointavg = null;
                    }
                    else if (Math.Abs(visc[0].Value - visc[2].Value) > 3)
                    {
                        this.SetMsg(MSG1);
                        britpointavg = null;
                    }
                    else if (Math.Abs(visc[1].Value - visc[2].Value) > 3)
                    {
                        this.SetMsg(MSG1);
                        britpointavg = null;
                    }
                    else
                    {
                        britpointavg = avgvisc;
                    }
                }
            }

            if (britpointavg.HasValue)
            {
                // Passed to RoundNumeric with 0, then stored through PAvgBritPoint so the change
                // is announced.
                this.PAvgBritPoint = Utlity.DataConvert.RoundNumeric(britpointavg.Value, 0);
            }
            else
            {
                // A failed spread check or an unhandled count clears the displayed result.
                this.PAvgBritPoint = null;
            }

            // The view is refreshed after every recompute, whether or not a result was produced.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
