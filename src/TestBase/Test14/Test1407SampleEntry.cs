/*
 * Serializable record of a test's administrative fields (operator, operate time, test date,
 * device, basis, conclusion, remark) and its sample fields (code, description, position, mixture,
 * gradation type, ConsDate), with no calculation logic.
 */
using System;
namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test1407SampleEntry : BaseEntry
    {
        /// <summary>
        /// This is initialized when the object is constructed, so OperateTime defaults to the
        /// creation time until it is assigned. Unlike TestDate, it is never null.
        /// </summary>
        DateTime _operatetime = DateTime.Now;

        #region Property

        /// <summary>
        /// The properties from TestSerialID through Remark store their values without raising
        /// OnPropertyChanged, so these setters send no change notification.
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }

        private string _operator;
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        private DateTime? _testdate;
        public DateTime? TestDate
        {
            set { _testdate = value; }
            get { return _testdate; }
        }

        private string _maindevice;
        public string MainDevice
        {
            set { _maindevice = value; }
            get { return _maindevice; }
        }

        private string _judgementbasis;
        public string JudgementBasis
        {
            set { _judgementbasis = value; }
            get { return _judgementbasis; }
        }

        private string _conclusion;
        public string Conclusion
        {
            set { _conclusion = value; }
            get { return _conclusion; }
        }

        private string _remark;
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        /// <summary>
        /// From SampleCode onward, each setter raises OnPropertyChanged with its own name after
        /// storing the value.
        /// </summary>
        private string _samplecode;
        public string SampleCode
        {
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
            get { return _samplecode; }
        }

        private string _sampledesc;
        public string SampleDesc
        {
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
            get { return _sampledesc; }
        }

        private string _projpos;
        public string ProjPos
        {
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
            get { return _projpos; }
        }

        private string _mixturename;
        public string MixtureName
        {
            set { _mixturename = value; OnPropertyChanged("MixtureName"); }
            get { return _mixturename; }
        }

        private string _gradationtype;
        public string GradationType
        {
            set { _gradationtype = value; OnPropertyChanged("GradationType"); }
            get { return _gradationtype; }
        }

        /// <summary>
        /// ConsDate is held as a string rather than a DateTime, so it keeps whatever text is
        /// assigned, with no date parsing.
        /// </summary>
        private string _consdate;
        public string ConsDate
        {
            set { _consdate = value; OnPropertyChanged("ConsDate"); }
            get { return _consdate; }
        }
        #endregion

    }
}
