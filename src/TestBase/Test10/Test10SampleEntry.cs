/*
 * Holds the header record of a sample: serial ID, operator and times, device, judgement basis,
 * conclusion, remark, sample details, and the Upload and Download counters. There are no
 * P-prefixed wrappers here. Instead, the sample-detail setters from SampleCode through
 * ProdDateOrBatch call OnPropertyChanged with their own names, while the other properties set
 * their fields silently. This class does no calculation.
 */
using System;

namespace Entry.TestBase.Test10
{
    [Serializable]
    public class Test10SampleEntry : BaseEntry
    {
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Defaults to the local time when the object is created.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        /// <summary>
        /// Nullable, unlike OperateTime, so a test date can be left unset.
        /// </summary>
        private DateTime? _testdate;
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        private string _maindevice;
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        private string _judgementbasis;
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        private string _conclusion;
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// From here through ProdDateOrBatch, each setter raises OnPropertyChanged with its own
        /// property name, even when the new value equals the old one.
        /// </summary>
        private string _samplecode;
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }
        private string _sampledesc;
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }
        private decimal? _reprquantity;
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; OnPropertyChanged("ReprQuantity"); }
        }
        private string _unit;
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; OnPropertyChanged("Unit"); }
        }
        private string _manufacturer;
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; OnPropertyChanged("Manufacturer"); }
        }
        private string _smplplace;
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }
        private string _projpos;
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }
        private string _proddateorbatch;
        public string ProdDateOrBatch
        {
            get { return _proddateorbatch; }
            set { _proddateorbatch = value; OnPropertyChanged("ProdDateOrBatch"); }
        }

        /// <summary>
        /// Upload and Download both start at 0 and raise no notification.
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
