/*
 * Holds the header of a test record and its list of detail rows. Each header field has a plain
 * property and a P-prefixed twin on the same field, and only the twin raises OnPropertyChanged.
 * AddNewRow appends numbered rows up to MAX_DETAIL, copying IsBurn and the refresh callbacks into
 * each row. OverProofInfo is built on every read from the first row's MSG_1 and MSG_2.
 * OnValueChangedCals reacts only to "PIsBurn", pushing the flag to every row and then to
 * SetColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utlity;
using System.Windows.Forms;
using Test.Model;
 

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090501Entry : BaseEntry
    {
        //主要项目数
        public const int DETAIL1_COUNT = 1;

        #region 构造

        public Test090501Entry()
        {
            // The list starts empty, so OverProofInfo returns an empty string until a row is
            // added.
            detailEntry = new List<Test090501DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the list exists before the callbacks are
        /// stored. Both callbacks are NonSerialized and are lost when the entry is serialized.
        /// </summary>
        public Test090501Entry(Action<bool> setColumns,  Action refreshData)
            : this()
        {           
            SetColumns = setColumns;           
            RefreshData = refreshData;
        }

        #endregion

         /// <summary>
        /// 测试唯一id
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// Plain properties such as this one write the same fields as the P-prefixed twins below
        /// but raise no OnPropertyChanged.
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
        /// 操作人
        /// </summary>
        private string _operator;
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
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Defaults to the time the entry was constructed, through the field initializer.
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
        private Nullable<DateTime> _testdate;
        public Nullable<DateTime> TestDate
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
        /// 采用主要仪器
        /// </summary>
        private string _maindevice;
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
        private string _judgementbasis;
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
        /// 检测结论
        /// </summary>
        private string _conclusion;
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
        private string _remark;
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
        /// 试件编号
        /// </summary>
        private string _samplecode;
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
        /// 试件描述
        /// </summary>
        private string _sampledesc;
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
        /// 混合料名称
        /// </summary>
        private string _mixturename;
        public string MixtureName
        {
            get
            {
                return _mixturename;
            }
            set
            {
                _mixturename = value;
            }
        }

        /// <summary>
        /// 混合料级配类型
        /// </summary>
        private string _gradationtype;
        public string GradationType
        {
            get
            {
                return _gradationtype;
            }
            set
            {
                _gradationtype = value;
            }
        }

        /// <summary>
        /// 沥青种类
        /// </summary>
        private string _asphtype;
        public string AsphType
        {
            get
            {
                return _asphtype;
            }
            set
            {
                _asphtype = value;
            }
        }

        /// <summary>
        /// 沥青标号
        /// </summary>
        private string _asphgrade;
        public string AsphGrade
        {
            get
            {
                return _asphgrade;
            }
            set
            {
                _asphgrade = value;
            }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        private string _projpos;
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
        /// 标段及代表里程
        /// </summary>
        private string _smplplace;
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
        ///  是否标准试件
        /// </summary>
        private bool _indname = false;
        /// <summary>
        /// IndName and IsBurn default to false, and only IsBurn takes part in any shown logic.
        /// </summary>
        public bool IndName
        {
            get
            {
                return _indname;
            }
            set
            {
                _indname = value;
            }
        }

        /// <summary>
        /// 油石比/沥青用量
        /// </summary>
        private Nullable<decimal> _oilstoneorasph;
        public Nullable<decimal> OilStoneOrAsph
        {
            get
            {
                return _oilstoneorasph;
            }
            set
            {
                _oilstoneorasph = value;
            }
        }


        /// <summary>
        /// 是否烧差法
        /// </summary>
        private bool _isburn = false;
        /// <summary>
        /// Read by AddNewRow for each new row. Setting it here does not update rows that already
        /// exist; PIsBurn does.
        /// </summary>
        public bool IsBurn
        {
            get
            {
                return _isburn;
            }
            set
            {
                _isburn = value;
            }
        }


        /// <summary>
        /// 是否已上传（上传操作时已自动上传）
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// Upload and Download are stored as ints and have P-prefixed twins that raise
        /// notifications.
        /// </summary>
        public int Upload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
            }
        }

        /// <summary>
        /// 是否已下载
        /// </summary>
        private int _download = 0;
        public int Download
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
            }
        }


        #region Property

        /// <summary>
        /// Each P setter stores the value and then raises OnPropertyChanged with its own name.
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
                OnPropertyChanged("PTestSerialID");

            }
        }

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

        public Nullable<DateTime> PTestDate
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

        public string PMixtureName
        {
            get
            {
                return _mixturename;
            }
            set
            {
                _mixturename = value;
                OnPropertyChanged("PMixtureName");

            }
        }

        public string PGradationType
        {
            get
            {
                return _gradationtype;
            }
            set
            {
                _gradationtype = value;
                OnPropertyChanged("PGradationType");

            }
        }

        public string PAsphType
        {
            get
            {
                return _asphtype;
            }
            set
            {
                _asphtype = value;
                OnPropertyChanged("PAsphType");

            }
        }

        public string PAsphGrade
        {
            get
            {
                return _asphgrade;
            }
            set
            {
                _asphgrade = value;
                OnPropertyChanged("PAsphGrade");

            }
        }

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

        public bool PIndName
        {
            get
            {
                return _indname;
            }
            set
            {
                _indname = value;
                OnPropertyChanged("PIndName");

            }
        }

        public Nullable<decimal> POilStoneOrAsph
        {
            get
            {
                return _oilstoneorasph;
            }
            set
            {
                _oilstoneorasph = value;
                OnPropertyChanged("POilStoneOrAsph");

            }
        }

        public bool PIsBurn
        {
            get
            {
                return _isburn;
            }
            set
            {
                _isburn = value;
                // "PIsBurn" is the only name OnValueChangedCals acts on.
                OnPropertyChanged("PIsBurn");

            }
        }

        public int PUpload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
                OnPropertyChanged("PUpload");

            }
        }

        public int PDownload
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
                OnPropertyChanged("PDownload");

            }
        }
        #endregion

        #region 详细
        
        /// <summary>
        /// Rows assigned through DetailEntry are stored as given, without the RefreshData and
        /// RefreshMsg wiring that AddNewRow performs.
        /// </summary>
        List<Test090501DetailEntry> detailEntry;

        /// <summary>
        /// 详细信息
        /// </summary>
        public List<Test090501DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        #region 追加行

        /// <summary>
        /// 追加行
        /// </summary>
        public void AddNewRow()
        {
            // Once the list holds MAX_DETAIL rows, further calls return without adding a row or
            // refreshing.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            Test090501DetailEntry  wwDetail = new Test090501DetailEntry();
            // Serials are 1-based and come from the current count, e.g. with two rows the new row
            // gets 3.
            wwDetail.TestSerial = DetailEntry.Count + 1;
            // Copied through the plain IsBurn property, so the row raises no change of its own.
            wwDetail.IsBurn = IsBurn; 
            // RefreshData replaces any callback on the row, while RefreshMsg is added to the row's
            // existing handlers.
            wwDetail.RefreshData = RefreshData;
            wwDetail.RefreshMsg += this.RefreshMsg;
            DetailEntry.Add(wwDetail);            
            // Refreshes only after the row is in the list, so the refresh sees the new row.
            if (null != RefreshData)
            {
                RefreshData();
            }

        }
        #endregion

        /// <summary>
        /// OverProofInfo
        /// </summary>
        private string _overProofInfo;
        /// <summary>
        /// The getter builds the text from the rows on each read and does not return
        /// _overProofInfo.
        /// </summary>
        public string OverProofInfo
        {
            get
            {
                StringBuilder mesSB = new StringBuilder();
                // A null or empty row list gives an empty string.
                if (this.DetailEntry == null || this.DetailEntry.Count == 0)
                {
                    return mesSB.ToString();
                }
                if (!string.IsNullOrEmpty(this.DetailEntry[0].MSG_1))
                {
                    // Only MSG_2 can follow existing text, so the CRLF appears only when the first
                    // row has both messages, e.g. "A" and "B" give "A\r\nB".
                    if (mesSB.Length > 0)
                    {
                        mesSB.Append("\r\n");
                    }
                    mesSB.Append(this.DetailEntry[0].MSG_1);
                }
                if (!string.IsNullOrEmpty(this.DetailEntry[0].MSG_2))
                {
                    if (mesSB.Length > 0)
                    {
                        mesSB.Append("\r\n");
                    }
                    mesSB.Append(this.DetailEntry[0].MSG_2);
                }

                return mesSB.ToString();
            }
            set
            {
                _overProofInfo = value;

            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Every other property name passes through with no action.
                if (propertyName == "PIsBurn")
                {
                    foreach (var item in detailEntry)
                    {
                        // Uses each row's PIsBurn setter, unlike AddNewRow, which sets the plain
                        // IsBurn.
                        item.PIsBurn = PIsBurn;
                    }

                    if (null != this.SetColumns)
                    {
                        // Called after all rows are updated, with the new flag value.
                        this.SetColumns(PIsBurn);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        [NonSerialized]
        public Action<bool> SetColumns;

        [NonSerialized]
        public Action RefreshMsg;

    }
}
