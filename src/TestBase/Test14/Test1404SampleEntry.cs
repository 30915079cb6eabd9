/*
 * Holds one sample record's fields as a serializable entity derived from BaseEntry, with no logic
 * beyond storing values. The record-level properties from TestSerialID through Remark are plain
 * get/set pairs. Every property from SampleCode onward also calls OnPropertyChanged with its own
 * name after storing, so only those notify listeners when changed.
 */
using System;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 14规范-检测样品信息
    /// </summary>
    [Serializable()]
    public class Test1404SampleEntry : BaseEntry
    {
        String _testserialid;
        String _operator;
        /// <summary>
        /// Defaults to the local clock at construction, so an entry that is never given an operate
        /// time carries the moment it was created rather than DateTime.MinValue.
        /// </summary>
        DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, unlike _operatetime, so an unset test date stays null instead of taking a
        /// default.
        /// </summary>
        Nullable<DateTime> _testdate;
        String _maindevice;
        String _judgementbasis;
        String _conclusion;
        String _remark;
        String _samplecode;
        String _sampledesc;
        String _projpos;
        String _structtype;
        String _roadgrade;
        String _mixturename;
        String _gradationtype;
        /// <summary>
        /// Construction and sampling dates are kept as strings, so nothing here parses or validates
        /// them, unlike the typed _testdate.
        /// </summary>
        String _consdate;
        String _smpldate;
        String _dstdtype;
        /// <summary>
        /// Nullable decimals, so an empty numeric input stays distinct from zero.
        /// </summary>
        Nullable<Decimal> _dstd;
        Nullable<Decimal> _designcomp;
        #region 属性
        public String TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }
        public String Operator
        {
            get { return this._operator; }
            set { this._operator = value; }
        }
        public DateTime OperateTime
        {
            get { return this._operatetime; }
            set { this._operatetime = value; }
        }
        public Nullable<DateTime> TestDate
        {
            get { return this._testdate; }
            set { this._testdate = value; }
        }
        public String MainDevice
        {
            get { return this._maindevice; }
            set { this._maindevice = value; }
        }
        public String JudgementBasis
        {
            get { return this._judgementbasis; }
            set { this._judgementbasis = value; }
        }
        public String Conclusion
        {
            get { return this._conclusion; }
            set { this._conclusion = value; }
        }
        public String Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }
        /// <summary>
        /// From here on each setter assigns the field before calling OnPropertyChanged, so a
        /// listener that reads the property during the notification already sees the new value.
        /// </summary>
        public String SampleCode
        {
            get { return this._samplecode; }
            set { this._samplecode = value; OnPropertyChanged("SampleCode"); }
        }
        public String SampleDesc
        {
            get { return this._sampledesc; }
            set { this._sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }
        public String ProjPos
        {
            get { return this._projpos; }
            set { this._projpos = value; OnPropertyChanged("ProjPos"); }
        }
        public String StructType
        {
            get { return this._structtype; }
            set { this._structtype = value; OnPropertyChanged("StructType"); }
        }
        public String RoadGrade
        {
            get { return this._roadgrade; }
            set { this._roadgrade = value; OnPropertyChanged("RoadGrade"); }
        }
        public String MixtureName
        {
            get { return this._mixturename; }
            set { this._mixturename = value; OnPropertyChanged("MixtureName"); }
        }

        public String GradationType
        {
            get { return this._gradationtype; }
            set { this._gradationtype = value; OnPropertyChanged("GradationType"); }
        }

        public String ConsDate
        {
            get { return this._consdate; }
            set { this._consdate = value; OnPropertyChanged("ConsDate"); }
        }

        public String SmplDate
        {
            get { return this._smpldate; }
            set { this._smpldate = value; OnPropertyChanged("SmplDate"); }
        }

        /// <summary>
        /// The notified name must match the property name exactly, including the lower-case d, or a
        /// listener that matches by name will not see this change.
        /// </summary>
        public String dStdType
        {
            get { return this._dstdtype; }
            set { this._dstdtype = value; OnPropertyChanged("dStdType"); }
        }
        public Nullable<Decimal> dStd
        {
            get { return this._dstd; }
            set { this._dstd = value; OnPropertyChanged("dStd"); }
        }

        public Nullable<Decimal> DesignComp
        {
            get { return this._designcomp; }
            set { this._designcomp = value; OnPropertyChanged("DesignComp"); }
        }
        #endregion
    }
}
