/*
 * Keeps the header fields of one test record and its list of detail rows. Each field has a plain
 * property that sets it silently and a P-prefixed twin over the same field that also calls
 * OnPropertyChanged with its own name. AddNewRow appends numbered detail rows and connects their
 * message events to this object, whose SetMsg stores the text in OverProofInfo.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081002Entry : BaseEntry
    {
        #region 构造方法

        public Test081002Entry()
        {
            detailEntry = new List<Test081002DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the detail list exists before the callbacks
        /// are stored.
        /// </summary>
        public Test081002Entry(Action refreshData, Action refreshMsg) : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        #endregion

        #region 常量

        public const int DETAIL1_COUNT = 1;

        #endregion

        #region 属性

        /// <summary>
        /// Marked NonSerialized so the callbacks are not written out with the entry. After binary
        /// deserialization they are null until they are set again.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;
        [NonSerialized]
        public Action RefreshMsg;

        private string _testserialid = null;
        private string _operator = null;
        /// <summary>
        /// Starts at the moment the object is built, not when it is saved.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate = null;
        private string _maindevice = null;
        private string _judgementbasis = null;
        private string _conclusion = null;
        private string _remark = null;
        private string _samplecode = null;
        private string _sampledesc = null;
        private decimal? _reprquantity = null;
        private string _unit = null;
        private string _sampleorigin = null;
        private string _smplplace = null;
        private string _projpos = null;
        private string _asphtype = null;
        private string _asphgrade = null;
        private DateTime? _proddate = null;
        /// <summary>
        /// Upload and Download are plain ints that start at 0 rather than nullable values.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;



        /// <summary>
        /// Plain setters change the value without any notification. Use the P-properties below when
        /// listeners must be told.
        /// </summary>
        public string TestSerialID { get => _testserialid; set => _testserialid = value; }
        public string Operator { get => _operator; set => _operator = value; }
        public DateTime OperateTime { get => _operatetime; set => _operatetime = value; }
        public DateTime? TestDate { get => _testdate; set => _testdate = value; }
        public string MainDevice { get => _maindevice; set => _maindevice = value; }
        public string JudgementBasis { get => _judgementbasis; set => _judgementbasis = value; }
        public string Conclusion { get => _conclusion; set => _conclusion = value; }
        public string Remark { get => _remark; set => _remark = value; }
        public string SampleCode { get => _samplecode; set => _samplecode = value; }
        public string SampleDesc { get => _sampledesc; set => _sampledesc = value; }
        public decimal? ReprQuantity { get => _reprquantity; set => _reprquantity = value; }
        public string Unit { get => _unit; set => _unit = value; }
        public string SampleOrigin { get => _sampleorigin; set => _sampleorigin = value; }
        public string SmplPlace { get => _smplplace; set => _smplplace = value; }
        public string ProjPos { get => _projpos; set => _projpos = value; }
        public string AsphType { get => _asphtype; set => _asphtype = value; }
        public string AsphGrade { get => _asphgrade; set => _asphgrade = value; }
        public DateTime? ProdDate { get => _proddate; set => _proddate = value; }
        public int Upload { get => _upload; set => _upload = value; }
        public int Download { get => _download; set => _download = value; }


        /// <summary>
        /// Each P-property writes the same field as its plain twin and passes its own P-name to
        /// OnPropertyChanged, so name-based handlers see, for example, PTestSerialID and never
        /// TestSerialID.
        /// </summary>
        public string PTestSerialID
        {
            get => _testserialid;
            set
            {
                _testserialid = value;
                OnPropertyChanged("PTestSerialID");
            }
        }
        public string POperator
        {
            get => _operator;
            set
            {
                _operator = value;
                OnPropertyChanged("POperator");
            }
        }
        /// <summary>
        /// This DateTime is non-nullable, unlike TestDate and ProdDate, so it always holds a value.
        /// </summary>
        public DateTime POperateTime
        {
            get => _operatetime;
            set
            {
                _operatetime = value;
                OnPropertyChanged("POperateTime");
            }
        }
        public DateTime? PTestDate
        {
            get => _testdate;
            set
            {
                _testdate = value;
                OnPropertyChanged("PTestDate");
            }
        }
        public string PMainDevice
        {
            get => _maindevice;
            set
            {
                _maindevice = value;
                OnPropertyChanged("PMainDevice");
            }
        }
        public string PJudgementBasis
        {
            get => _judgementbasis;
            set
            {
                _judgementbasis = value;
                OnPropertyChanged("PJudgementBasis");
            }
        }
        public string PConclusion
        {
            get => _conclusion;
            set
            {
                _conclusion = value;
                OnPropertyChanged("PConclusion");
            }
        }
        public string PRemark
        {
            get => _remark;
            set
            {
                _remark = value;
                OnPropertyChanged("PRemark");
            }
        }
        public string PSampleCode
        {
            get => _samplecode;
            set
            {
                _samplecode = value;
                OnPropertyChanged("PSampleCode");
            }
        }
        public string PSampleDesc
        {
            get => _sampledesc;
            set
            {
                _sampledesc = value;
                OnPropertyChanged("PSampleDesc");
            }
        }
        public decimal? PReprQuantity
        {
            get => _reprquantity;
            set
            {
                _reprquantity = value;
                OnPropertyChanged("PReprQuantity");
            }
        }
        public string PUnit
        {
            get => _unit;
            set
            {
                _unit = value;
                OnPropertyChanged("PUnit");
            }
        }
        public string PSampleOrigin
        {
            get => _sampleorigin;
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("PSampleOrigin");
            }
        }
        public string PSmplPlace
        {
            get => _smplplace;
            set
            {
                _smplplace = value;
                OnPropertyChanged("PSmplPlace");
            }
        }
        public string PProjPos
        {
            get => _projpos;
            set
            {
                _projpos = value;
                OnPropertyChanged("PProjPos");
            }
        }
        public string PAsphType
        {
            get => _asphtype;
            set
            {
                _asphtype = value;
                OnPropertyChanged("PAsphType");
            }
        }
        public string PAsphGrade
        {
            get => _asphgrade;
            set
            {
                _asphgrade = value;
                OnPropertyChanged("PAsphGrade");
            }
        }
        public DateTime? PProdDate
        {
            get => _proddate;
            set
            {
                _proddate = value;
                OnPropertyChanged("PProdDate");
            }
        }
        public int PUpload
        {
            get => _upload;
            set
            {
                _upload = value;
                OnPropertyChanged("PUpload");
            }
        }
        public int PDownload
        {
            get => _download;
            set
            {
                _download = value;
                OnPropertyChanged("PDownload");
            }
        }


        #endregion

        #region 集合
        private List<Test081002DetailEntry> detailEntry;


        public List<Test081002DetailEntry> DetailEntry { get => detailEntry; set => detailEntry = value; }
        public void AddNewRow()
        {
            // Adds no row once the count reaches MAX_DETAIL. Otherwise TestSerial is the next
            // one-based position; for example, the third row gets 3.
            if (DetailEntry.Count >= MAX_DETAIL) return;
            Test081002DetailEntry tempDataEntry = new Test081002DetailEntry();
            tempDataEntry.TestSerial = DetailEntry.Count + 1;
            // A child's SetMsg reports arrive in this object's SetMsg.
            tempDataEntry.SetMsg += SetMsg;
            // The current RefreshMsg delegate is copied into the row's event. A null value
            // attaches nothing, and a later change to RefreshMsg does not reach existing rows.
            tempDataEntry.RefreshMsg += RefreshMsg;
            DetailEntry.Add(tempDataEntry);
            // RefreshData is called only when it is set, so an entry built with the parameterless
            // constructor adds rows without notifying anyone.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        public void SetMsg(String value)
        {
            // Only stores the text and does not call RefreshMsg. Rows receive RefreshMsg directly
            // in AddNewRow instead.
            OverProofInfo = value;
        }
        #endregion
    }
}
