/*
 * Serializable record of one concrete slump test. It holds header data such as operator, dates,
 * device, basis and conclusion, plus sample identity, mixture name, gradation type and
 * upload/download counters, each in a private field behind a get/set property with no checks. Only
 * the SampleCode, SampleDesc and ProjPos setters report changes through BaseEntry's
 * OnPropertyChanged, so a view bound to any other property is not told when it changes. The
 * SetTModel event is kept out of serialization, so a copied or restored record starts with no
 * subscribers.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 混凝土工作性【坍落度试验】试验记录实体类
    /// </summary>
    [Serializable]
    public class Test0505SampleEntry:BaseEntry
    {
        #region 核心成员
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the moment the object is created, so a new record already has an operate
        /// time before anything is assigned.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, so the test date stays null until one is entered.
        /// </summary>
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
        private int _upload = 0;
        private int _download = 0;
        #endregion
        #region 委托
        /// <summary>
        /// The field target applies NonSerialized to the event's hidden delegate field, so handlers
        /// are not serialized with the record and are absent after it is deserialized.
        /// </summary>
        [field: NonSerialized]
        public event Test0505SampleEntrySetTModel SetTModel;
        #endregion
        #region property
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public string SampleCode
        {
            get { return _samplecode; }
            // This is one of only three setters here that raise a change notification. The value
            // is stored first, so a listener reading SampleCode sees the new value.
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }
        public string MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; }
        }
        public string GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }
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
        #region 构造
        public Test0505SampleEntry()
            : base()
        {

        }
        #endregion
    }
}
