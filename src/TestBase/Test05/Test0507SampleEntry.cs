/*
 * Serializable record of one concrete compressive test (specimen density and strength). It pairs
 * header fields such as operator, dates, device, basis, conclusion and remark with sample details
 * such as code, place, concrete type, design strength, cement grade, specimen size, mixing mode,
 * mix proportion, admixtures and project position. Each value lives in a private field behind a
 * get/set property with no checks. The header properties and the upload/download counters assign
 * silently. Every sample-detail setter from SampleCode to ProjPos stores the value and then calls
 * BaseEntry's OnPropertyChanged with its own property name.
 */
using System;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 混凝土抗压【试件密度及抗压强度试验】试验记录实体类
    /// </summary>
    [Serializable]
    public class Test0507SampleEntry:BaseEntry
    {
        #region 核心成员
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Initialized to the creation time, so an unsaved record already has an operate time.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Null means no test date has been entered.
        /// </summary>
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _concretetype;
        /// <summary>
        /// Design strength, cement grade, specimen size and mix proportion are all kept as strings,
        /// so no numeric parsing or range check happens in this class.
        /// </summary>
        private string _designstrth;
        private string _cementgrade;
        private string _specsize;
        private string _mixmode;
        private string _mixprop;
        private string _admixture;
        private string _otheradmixture;
        private string _projpos;
        /// <summary>
        /// Both counters start at 0 and change only through their plain setters, which raise no
        /// notification.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;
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
            // Each notifying setter passes a name literal that must match its property name
            // exactly. If the property is renamed without updating the string, listeners are
            // notified under the old name.
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }
        public string ConcreteType
        {
            get { return _concretetype; }
            set { _concretetype = value; OnPropertyChanged("ConcreteType"); }
        }
        public string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; OnPropertyChanged("DesignStrth"); }
        }
        public string CementGrade
        {
            get { return _cementgrade; }
            set { _cementgrade = value; OnPropertyChanged("CementGrade"); }
        }
        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; OnPropertyChanged("SpecSize"); }
        }
        public string MixMode
        {
            get { return _mixmode; }
            set { _mixmode = value; OnPropertyChanged("MixMode"); }
        }
        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; OnPropertyChanged("MixProp"); }
        }
        public string Admixture
        {
            get { return _admixture; }
            set { _admixture = value; OnPropertyChanged("Admixture"); }
        }
        public string OtherAdmixture
        {
            get { return _otheradmixture; }
            set { _otheradmixture = value; OnPropertyChanged("OtherAdmixture"); }
        }
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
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
        public Test0507SampleEntry()
            : base()
        {

        }
        #endregion
    }
}
