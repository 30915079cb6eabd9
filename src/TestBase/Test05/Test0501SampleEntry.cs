/*
 * Holds the header and sample description of one test record as a serializable entry. The sample
 * fields from SampleCode through OtherAdmixture store the new value and then pass their own
 * property name to the inherited OnPropertyChanged. The serial ID, operator, dates, device,
 * judgement basis, conclusion, remark and the Upload and Download counters are plain fields that
 * raise no notification.
 */
using System;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test0501SampleEntry : BaseEntry
    {
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Stamped with the local clock when the entry is constructed, so a new entry has an
        /// operate time even before one is assigned.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _concretetype;
        private string _designstrth;
        private string _cementgrade;
        private string _specsize;
        private string _maintenmode;
        private string _designslump;
        private string _mixprop;
        private string _admixture;
        private string _otheradmixture;
        /// <summary>
        /// Both counters start at zero and change only when their properties are assigned; nothing
        /// in this class increments them.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;

        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        public string Operator { get { return _operator; } set { _operator = value; } }
        public DateTime OperateTime { get { return _operatetime; } set { _operatetime = value; } }
        public DateTime? TestDate { get { return _testdate; } set { _testdate = value; } }
        public string MainDevice { get { return _maindevice; } set { _maindevice = value; } }
        public string JudgementBasis { get { return _judgementbasis; } set { _judgementbasis = value; } }
        public string Conclusion { get { return _conclusion; } set { _conclusion = value; } }
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// Each notifying setter stores the value before notifying, so a handler that reads the
        /// property sees the new value. The name passed matches the property name exactly.
        /// </summary>
        public string SampleCode { get { return _samplecode; } set { _samplecode = value; OnPropertyChanged("SampleCode"); } }
        public string SampleDesc { get { return _sampledesc; } set { _sampledesc = value; OnPropertyChanged("SampleDesc"); } }
        public string SmplPlace { get { return _smplplace; } set { _smplplace = value; OnPropertyChanged("SmplPlace"); } }
        public string ConcreteType { get { return _concretetype; } set { _concretetype = value; OnPropertyChanged("ConcreteType"); } }
        public string DesignStrth { get { return _designstrth; } set { _designstrth = value; OnPropertyChanged("DesignStrth"); } }
        public string CementGrade { get { return _cementgrade; } set { _cementgrade = value; OnPropertyChanged("CementGrade"); } }
        public string SpecSize { get { return _specsize; } set { _specsize = value; OnPropertyChanged("SpecSize"); } }
        public string MaintenMode { get { return _maintenmode; } set { _maintenmode = value; OnPropertyChanged("MaintenMode"); } }
        public string DesignSlump { get { return _designslump; } set { _designslump = value; OnPropertyChanged("DesignSlump"); } }
        public string MixProp { get { return _mixprop; } set { _mixprop = value; OnPropertyChanged("MixProp"); } }
        public string Admixture { get { return _admixture; } set { _admixture = value; OnPropertyChanged("Admixture"); } }
        public string OtherAdmixture { get { return _otheradmixture; } set { _otheradmixture = value; OnPropertyChanged("OtherAdmixture"); } }
        public int Upload { get { return _upload; } set { _upload = value; } }
        public int Download { get { return _download; } set { _download = value; } }
    }
}
