/*
 * Carries the descriptive and bookkeeping data for one sample as a serializable entity with no
 * calculations of its own. The sample description fields, from SampleCode through ProdDate, call
 * OnPropertyChanged on every set. TestSerialID, Operator, OperateTime, TestDate, MainDevice,
 * JudgementBasis, Conclusion, Remark, Upload and Download only store their value. Each property
 * has its own backing field, so setting one never changes another.
 */
using System;

namespace Entry.TestBase.Test04
{
    /// <summary>
    ///  Test0402 样品实体类
    /// </summary>
    [Serializable]
    public class Test0402SampleEntry : BaseEntry
    {
        #region /// <summary>
        /// 对象的属性
        /// </summary>
        /// <summary>
        /// TestSerialID
        /// </summary>  
        private string _testserialid;
        /// <summary>
        /// Setting this raises no change notification; the value is only stored.
        /// </summary>
        public string TestSerialID
        {
            set { this._testserialid = value; }
            get { return _testserialid; }
        }

        /// <summary>
        /// Operator
        /// </summary>    
        private string _operator;
        public string Operator
        {
            set { this._operator = value; }
            get { return _operator; }
        }
        /// <summary>
        /// OperateTime
        /// </summary>  
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Defaults to the time the object was constructed, not the time it is saved, unless a
        /// caller sets it.
        /// </summary>
        public DateTime OperateTime
        {
            set { this._operatetime = value; }
            get { return _operatetime; }
        }
        /// <summary>
        /// TestDate
        /// </summary>     
        private DateTime? _testdate;
        /// <summary>
        /// Nullable, so an entry with no test date yet holds null rather than a default date.
        /// </summary>
        public DateTime? TestDate
        {
            set { this._testdate = value; }
            get { return _testdate; }
        }
        /// <summary>
        /// MainDevice
        /// </summary>  
        private string _maindevice;
        public string MainDevice
        {
            set { this._maindevice = value; }
            get { return _maindevice; }
        }
        /// <summary>
        /// JudgementBasis
        /// </summary>  
        private string _judgementbasis;
        /// <summary>
        /// Like the other result fields here, this is plain storage with no notification and no
        /// link to Conclusion.
        /// </summary>
        public string JudgementBasis
        {
            set { this._judgementbasis = value; }
            get { return _judgementbasis; }
        }
        /// <summary>
        /// Conclusion
        /// </summary>
        private string _conclusion;
        public string Conclusion
        {
            set { this._conclusion = value; }
            get { return _conclusion; }
        }
        /// <summary>
        /// Remark
        /// </summary>   
        private string _remark;
        public string Remark
        {
            set { this._remark = value; }
            get { return _remark; }
        }
        /// <summary>
        /// SampleCode
        /// </summary>  
        private string _samplecode;
        public string SampleCode
        {
            // The field is stored before the notification, so anything reading SampleCode while
            // handling it sees the new value.
            set
            {
                _samplecode = value; 
                // The property is named through a lambda instead of a string literal, so renaming
                // the property also renames this reference.
                OnPropertyChanged(() => SampleCode);
            }
        get { return _samplecode; }

        }
        /// <summary>
        /// SampleDesc
        /// </summary>  
        private string _sampledesc;
        public string SampleDesc
        {
            set { this._sampledesc = value;   OnPropertyChanged(() => SampleDesc); }
            get { return _sampledesc; }
        }
        /// <summary>
        /// ReprQuantity
        /// </summary>    
        private decimal? _reprquantity;
        /// <summary>
        /// Nullable decimal, so an unknown quantity stays null instead of becoming zero.
        /// </summary>
        public decimal? ReprQuantity
        {
            set { this._reprquantity = value;   OnPropertyChanged(() => ReprQuantity); }
            get { return _reprquantity; }
        }
        /// <summary>
        /// Unit
        /// </summary>   
        private string _unit;
        public string Unit
        {
             set { this._unit = value;  OnPropertyChanged(() => Unit); }
            get { return _unit; }
        }
        /// <summary>
        /// SampleOrigin
        /// </summary>   
        private string _sampleorigin;
        public string SampleOrigin
        {
            set
            {
                _sampleorigin = value;
                OnPropertyChanged(() => SampleOrigin);
            }
        get { return _sampleorigin; }

        }
        /// <summary>
        /// SmplPlace
        /// </summary> 
        private string _smplplace;
        public string SmplPlace
        {
            set { this._smplplace = value;  OnPropertyChanged(() => SmplPlace); }
            get { return _smplplace; }
        }
        /// <summary>
        /// ProjPos
        /// </summary>   
        private string _projpos;
        public string ProjPos
        {
             set { this._projpos = value; OnPropertyChanged(() => ProjPos); }
            get { return _projpos; }
        }
        /// <summary>
        /// CementType
        /// </summary>    
        private string _cementtype;
        public string CementType
        {
          set { this._cementtype = value;   OnPropertyChanged(() => CementType); }
            get { return _cementtype; }
        }
        /// <summary>
        /// CementStrthGrade
        /// </summary>    
        private string _cementstrthgrade;
        public string CementStrthGrade
        {
            set { this._cementstrthgrade = value;   OnPropertyChanged(() => CementStrthGrade); }
            get { return _cementstrthgrade; }
        }
        /// <summary>
        /// ProdDate
        /// </summary>    
        private string _proddate;
        /// <summary>
        /// Kept as a string, so any text is accepted and no date parsing or validation happens
        /// here.
        /// </summary>
        public string ProdDate
        {
            set { this._proddate = value;   OnPropertyChanged(() => ProdDate); }
            get { return _proddate; }
        }
        /// <summary>
        /// Upload
        /// </summary> 
        private int _upload = 0;
        /// <summary>
        /// Starts at 0 and changes only when a caller sets it; unlike the sample description
        /// fields, the setter raises no notification.
        /// </summary>
        public int Upload
        {
            set { this._upload = value; }
            get { return _upload; }
        }
        /// <summary>
        /// Download
        /// </summary> 
        private int _download = 0;
        /// <summary>
        /// Same as Upload: defaults to 0 and is stored without notification.
        /// </summary>
        public int Download
        {
            set { this._download = value; }
            get { return _download; }
        }
        #endregion
    }
}
