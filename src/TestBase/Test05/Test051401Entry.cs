/*
 * Header entry for a construction mortar basic-performance test, holding report fields, sample
 * data, mix data and two separate lists of detail rows. Each field is exposed twice: a plain
 * property for storage and a P-prefixed property that writes the same field and raises
 * OnPropertyChanged with its own name. AddNewRow and AddNewRow2 each append a numbered row to
 * their own list, wire the row's SetMsg to OverProofInfo and its RefreshMsg to the callback
 * supplied here, then call RefreshData so the view can redraw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 建设用砂浆基本性能试验   JGJ/T 70-2009
    /// </summary>
    [Serializable]
    public class Test051401Entry : BaseEntry
    {
        /// <summary>
        /// Public count constant; the add methods here cap both lists at MAX_DETAIL, not at this
        /// value.
        /// </summary>
        public const int DETAIL1_COUNT = 3;

        /// <summary>
        /// Marked NonSerialized, so it is null after binary deserialization; the add methods check
        /// it before calling.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;

        /// <summary>
        /// Also NonSerialized; each row receives whatever value this holds at the moment the row is
        /// added.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        #region 构造函数

        public Test051401Entry()
            : base()
        {
            // Both lists start empty so the add methods can read Count without a null check.
            detailEntry = new List<Test051401DetailEntry>();
            detailEntry2 = new List<Test051401DetailEntry2>();
        }

        /// <summary>
        /// Stores both view callbacks; pass them before adding rows, because each row takes
        /// RefreshMsg at creation time.
        /// </summary>
        public Test051401Entry(Action refreshData, Action refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        #endregion

        #region 私有字段

        //分组
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the moment the entry is constructed, not the moment it is saved.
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
        private string _smplplace;
        private string _projpos;
        private string _mortartype;
        private string _designstrth;
        //砂浆配比信息
        private string _cementgrade;
        private string _mixprop;
        private string _admixture;

        //内部使用
        private int _upload = 0;
        /// <summary>
        /// Upload and Download are int flags starting at 0; no logic in this class reads them.
        /// </summary>
        private int _download = 0;
        private List<Test051401DetailEntry> detailEntry;
        private List<Test051401DetailEntry2> detailEntry2;

        #endregion

        #region 数据表属性

        //分组
        /// <summary>
        /// 检测编号(流水号)
        /// </summary>
        public string TestSerialID
        {
            // Plain storage property: writes the field with no change event; PTestSerialID below
            // shares the same field.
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
            // Non-nullable, unlike TestDate, so it always carries a value, by default the
            // construction time.
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            // Nullable; null means no test date has been set.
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
            // Free-text conclusion; nothing in this class derives it from the detail rows.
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

        //试样信息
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
        /// 砂浆类型
        /// </summary>
        public string MortarType
        {
            get { return _mortartype; }
            set { _mortartype = value; }
        }

        /// <summary>
        /// 设计强度
        /// </summary>
        public string DesignStrth
        {
            // Design strength is kept as text, so no numeric check is made on it here.
            get { return _designstrth; }
            set { _designstrth = value; }
        }

        //砂浆配比信息
        /// <summary>
        /// 水泥标号
        /// </summary>
        public string CementGrade
        {
            get { return _cementgrade; }
            set { _cementgrade = value; }
        }

        /// <summary>
        /// 砂浆配比
        /// </summary>
        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; }
        }

        /// <summary>
        /// 外加剂
        /// </summary>
        public string Admixture
        {
            get { return _admixture; }
            set { _admixture = value; }
        }

        /// <summary>
        /// 上传否
        /// </summary>
        public int Upload
        {
            // Writes _upload directly; use PUpload when the view must be told of the change.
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

        #endregion

        #region 模型属性

        //分组
        /// <summary>
        /// 检测编号(流水号)
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                // Each P property follows this order: store first, then raise OnPropertyChanged,
                // so handlers reading the getter see the new value.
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
                // Shares _operatetime with OperateTime, so a value loaded through either property
                // is visible through both.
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
                // Setting null clears the test date and still raises the notification.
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

        //试样信息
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
        /// 砂浆类型
        /// </summary>
        public string PMortarType
        {
            get { return _mortartype; }
            set
            {
                _mortartype = value;
                OnPropertyChanged("PMortarType");
            }
        }

        /// <summary>
        /// 设计强度
        /// </summary>
        public string PDesignStrth
        {
            get { return _designstrth; }
            set
            {
                _designstrth = value;
                OnPropertyChanged("PDesignStrth");
            }
        }

        //砂浆配比信息
        /// <summary>
        /// 水泥标号
        /// </summary>
        public string PCementGrade
        {
            get { return _cementgrade; }
            set
            {
                _cementgrade = value;
                OnPropertyChanged("PCementGrade");
            }
        }

        /// <summary>
        /// 砂浆配比
        /// </summary>
        public string PMixProp
        {
            get { return _mixprop; }
            set
            {
                _mixprop = value;
                OnPropertyChanged("PMixProp");
            }
        }

        /// <summary>
        /// 外加剂
        /// </summary>
        public string PAdmixture
        {
            get { return _admixture; }
            set
            {
                _admixture = value;
                OnPropertyChanged("PAdmixture");
            }
        }

        /// <summary>
        /// 上传否
        /// </summary>
        public int PUpload
        {
            get { return _upload; }
            set
            {
                // Same flag as Upload; this path raises PUpload so bound controls update.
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

        #endregion

        #region 试验详情

        /// <summary>
        /// Replacing the list keeps its rows as given; their SetMsg and RefreshMsg handlers are
        /// wired only by AddNewRow.
        /// </summary>
        public List<Test051401DetailEntry> DetailEntry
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
        /// Second list with its own row type; it is capped and numbered separately from
        /// DetailEntry.
        /// </summary>
        public List<Test051401DetailEntry2> DetailEntry2
        {
            get
            {
                return detailEntry2;
            }
            // Assigning null here would make AddNewRow2 throw on Count, since it reads the list
            // without a check.
            set
            {
                detailEntry2 = value;
            }
        }

        #endregion

        #region 设置警告信息

        /// <summary>
        /// 设置警告信息
        /// </summary>
        public void SetMsg(string value)
        {
            // Target of every row's SetMsg; the latest call's text replaces OverProofInfo.
            OverProofInfo = value;
        }

        public void AddNewRow()
        {
            // No row is added once the list has reached MAX_DETAIL, and RefreshData is then not
            // called either.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            // The row gets its serial and both handlers before it enters the list, so it is fully
            // wired once visible.
            Test051401DetailEntry addnew = new Test051401DetailEntry();
            // Serials count from 1: an empty list gives the first row TestSerial 1, a list of
            // three gives 4.
            addnew.TestSerial = DetailEntry.Count + 1;
            addnew.SetMsg += this.SetMsg;
            // Subscribes the delegate held in RefreshMsg at this moment; if RefreshMsg is
            // reassigned later, rows added earlier keep the old one.
            addnew.RefreshMsg += this.RefreshMsg;
            DetailEntry.Add(addnew);
            // Called after the row is in the list, so the redraw already sees it.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void AddNewRow2()
        {
            if (DetailEntry2.Count >= MAX_DETAIL)
            {
                return;
            }
            // Built and wired the same way as a first-list row, but of type
            // Test051401DetailEntry2.
            Test051401DetailEntry2 addnew = new Test051401DetailEntry2();
            // Numbered from DetailEntry2's own count, so serials in the two lists overlap.
            addnew.TestSerial = DetailEntry2.Count + 1;
            addnew.SetMsg += this.SetMsg;
            addnew.RefreshMsg += this.RefreshMsg;
            DetailEntry2.Add(addnew);
            // Same redraw step as AddNewRow, guarded for the case where no callback was supplied.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion
    }
}
