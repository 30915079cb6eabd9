/*
 * Serializable record describing one sample and the header data of its test. Setters for the
 * sample fields raise OnPropertyChanged with their own property name, while header fields such as
 * Operator, TestDate and Conclusion are set silently.
 */
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test0401SampleEntry : BaseEntry
    {
        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// Header fields like this one skip OnPropertyChanged, so bindings are not told when they
        /// change.
        /// </summary>
        private String _operator;
        public String Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Initialized when the object is constructed, so a new record carries its creation time
        /// until overwritten; serialization does not rerun field initializers, so a deserialized
        /// record keeps its stored time.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        private DateTime? _testdate;
        /// <summary>
        /// Nullable, unlike OperateTime, so a record can exist without a test date.
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        private String _maindevice;
        public String MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        private String _judgementbasis;
        public String JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        private String _conclusion;
        public String Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        private String _remark;
        public String Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        private String _samplecode;
        public String SampleCode
        {
            get { return _samplecode; }
            // Notifies with the literal name "SampleCode"; renaming the property without updating
            // this string would leave listeners watching the old name.
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        private String _sampledesc;
        public String SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        private Decimal? _reprquantity;
        /// <summary>
        /// Nullable so an unentered quantity stays distinct from zero.
        /// </summary>
        public Decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; OnPropertyChanged("ReprQuantity"); }
        }

        private String _unit;
        public String Unit
        {
            get { return _unit; }
            set { _unit = value; OnPropertyChanged("Unit"); }
        }

        private String _sampleorigin;
        public String SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; OnPropertyChanged("SampleOrigin"); }
        }

        private String _smplplace;
        /// <summary>
        /// SmplPlace and ProjPos follow the same notifying pattern as SampleCode.
        /// </summary>
        public String SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }

        private String _projpos;
        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }

        /// <summary>
        /// Upload and Download both start at 0 and are plain integers with no notification.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        private int _download = 0;
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }
}
