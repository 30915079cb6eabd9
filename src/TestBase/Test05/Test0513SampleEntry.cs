/*
 * Serializable record of one sample's test header and description fields, each a plain get/set
 * property over a private field. None of the setters call OnPropertyChanged or run any
 * calculation; they only store the value. OperateTime is the only field initialised to the time
 * the instance is created, and Upload and Download start at 0.
 */
using System;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test0513SampleEntry : BaseEntry
    {
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Initialised to DateTime.Now when the object is constructed, so a new entry already
        /// carries a real time even if OperateTime is never set.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, unlike OperateTime, so an entry can exist with no test date set.
        /// </summary>
        private Nullable<DateTime> _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _projpos;
        private string _concretetype;
        /// <summary>
        /// Design strength is held as free text here. Test050402DetailList_5.MortarDesignStrth, by
        /// contrast, is a nullable decimal used in arithmetic.
        /// </summary>
        private string _designstrth;
        private string _cementgrade;
        private string _specsize;
        private string _maintenmode;
        private string _mixprop;
        private string _admixture;
        private string _otheradmixture;

        /// <summary>
        /// Each property from here on passes straight through to its field, with no validation or
        /// change notification. Null or empty strings are stored as given.
        /// </summary>
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }

        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }

        public DateTime OperateTime
        {
            set { _operatetime = value; }
            get { return _operatetime; }
        }

        public Nullable<DateTime> TestDate
        {
            set { _testdate = value; }
            get { return _testdate; }
        }

        public string MainDevice
        {
            set { _maindevice = value; }
            get { return _maindevice; }
        }

        public string JudgementBasis
        {
            set { _judgementbasis = value; }
            get { return _judgementbasis; }
        }

        public string Conclusion
        {
            set { _conclusion = value; }
            get { return _conclusion; }
        }

        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        public string SampleCode
        {
            set { _samplecode = value; }
            get { return _samplecode; }
        }

        public string SampleDesc
        {
            set { _sampledesc = value; }
            get { return _sampledesc; }
        }

        public string SmplPlace
        {
            set { _smplplace = value; }
            get { return _smplplace; }
        }

        public string ProjPos
        {
            set { _projpos = value; }
            get { return _projpos; }
        }

        public string ConcreteType
        {
            set { _concretetype = value; }
            get { return _concretetype; }
        }

        public string DesignStrth
        {
            set { _designstrth = value; }
            get { return _designstrth; }
        }

        public string CementGrade
        {
            set { _cementgrade = value; }
            get { return _cementgrade; }
        }

        public string SpecSize
        {
            set { _specsize = value; }
            get { return _specsize; }
        }

        public string MaintenMode
        {
            set { _maintenmode = value; }
            get { return _maintenmode; }
        }

        public string MixProp
        {
            set { _mixprop = value; }
            get { return _mixprop; }
        }
        public string Admixture
        {
            set { _admixture = value; }
            get { return _admixture; }
        }

        public string OtherAdmixture
        {
            set { _otheradmixture = value; }
            get { return _otheradmixture; }
        }
        /// <summary>
        /// 上传
        ///</summary>
        private int _upload = 0;
        /// <summary>
        /// Plain int starting at 0. The setter stores any value without checks.
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>
        /// 下传
        ///</summary>
        private int _download = 0;
        /// <summary>
        /// Same as Upload: it starts at 0 and stores whatever is assigned.
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }
}
