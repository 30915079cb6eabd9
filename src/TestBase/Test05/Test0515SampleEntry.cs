/*
 * Serializable record of one sample's test header and description fields. It has the same header
 * fields as Test0513SampleEntry, but MortarType replaces ConcreteType, and it has no SpecSize,
 * MaintenMode or OtherAdmixture. Each property simply stores and returns its private field, with
 * no change notification or derived values.
 */
using System;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test0515SampleEntry : BaseEntry
    {
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the construction time, so it has a value even when the caller never assigns
        /// OperateTime.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, so a missing test date is represented as null rather than a default DateTime.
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
        private string _mortartype;
        /// <summary>
        /// Kept as text, as in Test0513SampleEntry. Any numeric use of it needs a conversion by the
        /// caller.
        /// </summary>
        private string _designstrth;
        private string _cementgrade;
        private string _mixprop;
        private string _admixture;

        /// <summary>
        /// Setters here only store the value, and none of them calls OnPropertyChanged.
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

        public string MortarType
        {
            set { _mortartype = value; }
            get { return _mortartype; }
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

        /// <summary>
        /// 上传
        ///</summary>
        private int _upload = 0;
        /// <summary>
        /// Plain int starting at 0, stored without checks.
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
        /// Same as Upload: it starts at 0 and its setter raises no change notification.
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }
}
