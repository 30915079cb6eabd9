/*
 * Holds the header of a sample test record. It carries test bookkeeping (TestSerialID, Operator,
 * OperateTime, TestDate, MainDevice, JudgementBasis, Conclusion, Remark), the sample fields
 * (SampleCode, SampleDesc, SmplPlace, MortarType, DesignStrth, CementGrade, SpecSize, MaintenMode,
 * MixProp, Admixture, SpecNumInGroup) and the Upload and Download integers. Only the sample-field
 * setters report changes through OnPropertyChanged; the bookkeeping properties and Upload/Download
 * store silently. Nothing is derived here.
 */
using System;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test0502SampleEntry : BaseEntry
    {
        #region 私有字段

        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Set when the object is constructed, so a new entry carries its creation time until
        /// OperateTime is assigned.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, unlike OperateTime, so it stays empty until a test date is assigned.
        /// </summary>
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _mortartype;
        private string _designstrth;
        private string _cementgrade;
        private string _specsize;
        private string _maintenmode;
        private string _mixprop;
        private string _admixture;
        /// <summary>
        /// Defaults to false until SpecNumInGroup is set.
        /// </summary>
        private bool _specnumingroup;
		/// <summary>
		/// Upload and Download start at 0 and change without notification.
		/// </summary>
		private int _upload = 0;
		private int _download = 0;

        #endregion

        #region 公共属性
        /// <summary>
        /// The bookkeeping setters only store and raise nothing, so changes here are not reported
        /// to listeners.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }
        public string Operator
        {
            get { return _operator; }
            set
            {
                _operator = value;
            }
        }
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
            }
        }
        public DateTime? TestDate
        {
            get { return _testdate; }
            set
            {
                _testdate = value;
            }
        }
        public string MainDevice
        {
            get { return _maindevice; }
            set
            {
                _maindevice = value;
            }
        }
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set
            {
                _judgementbasis = value;
            }
        }
        public string Conclusion
        {
            get { return _conclusion; }
            set
            {
                _conclusion = value;
            }
        }
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
            }
        }
        /// <summary>
        /// Each sample-field setter notifies under its own property name; the string must match the
        /// property for listeners keyed on names to react.
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                OnPropertyChanged("SampleCode");
            }
        }
        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("SampleDesc");
            }
        }
        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                OnPropertyChanged("SmplPlace");
            }
        }
        public string MortarType
        {
            get { return _mortartype; }
            set
            {
                _mortartype = value;
                OnPropertyChanged("MortarType");
            }
        }
        public string DesignStrth
        {
            get { return _designstrth; }
            set
            {
                _designstrth = value;
                OnPropertyChanged("DesignStrth");
            }
        }
        public string CementGrade
        {
            get { return _cementgrade; }
            set
            {
                _cementgrade = value;
                OnPropertyChanged("CementGrade");
            }
        }
        public string SpecSize
        {
            get { return _specsize; }
            set
            {
                _specsize = value;
                OnPropertyChanged("SpecSize");
            }
        }
        public string MaintenMode
        {
            get { return _maintenmode; }
            set
            {
                _maintenmode = value;
                OnPropertyChanged("MaintenMode");
            }
        }
        public string MixProp
        {
            get { return _mixprop; }
            set
            {
                _mixprop = value;
                OnPropertyChanged("MixProp");
            }
        }
        public string Admixture
        {
            get { return _admixture; }
            set
            {
                _admixture = value;
                OnPropertyChanged("Admixture");
            }
        }
        /// <summary>
        /// The only non-string property that notifies; a change from the false default is reported
        /// like the text fields.
        /// </summary>
        public bool SpecNumInGroup
        {
            get { return _specnumingroup; }
            set
            {
                _specnumingroup = value;
                OnPropertyChanged("SpecNumInGroup");
            }
        }
		/// <summary>
		/// Stored without notification, like Download.
		/// </summary>
		public int Upload
		{
			get { return _upload; }
			set
			{
				_upload = value;
			}
		}
		public int Download
		{
			get { return _download; }
			set
			{
				_download = value;
			}
		}
        #endregion
    }
}
