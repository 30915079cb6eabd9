/*
 * Serializable record of a cement or mortar sample and its test header. It has the same header and
 * sample fields as Test0401SampleEntry, plus fields for cement type and strength grade, production
 * date and mortar mix proportion. Sample-related setters raise OnPropertyChanged with their own
 * property name. Header setters such as Operator, TestDate and Conclusion raise nothing.
 */
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test0403SampleEntry : BaseEntry
    {
        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// This header setter has no notification, so changes here are not reported to bindings.
        /// </summary>
        private String _operator;
        public String Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Set from DateTime.Now when the object is constructed; serialization does not rerun field
        /// initializers, so a deserialized record keeps its stored time.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// Nullable so a missing test date stays distinguishable, unlike OperateTime, which always
        /// holds a value.
        /// </summary>
        private DateTime? _testdate;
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
            // The string passed must match the property name exactly for listeners to recognize
            // the change.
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
        /// Nullable decimal, so an empty quantity is kept as null rather than zero.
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

        private String _cementtype;
        public String CementType
        {
            get { return _cementtype; }
            // The cement fields notify in the same way as the other sample fields.
            set { _cementtype = value; OnPropertyChanged("CementType"); }
        }

        private String _cementstrthgrade;
        public String CementStrthGrade
        {
            get { return _cementstrthgrade; }
            set { _cementstrthgrade = value; OnPropertyChanged("CementStrthGrade"); }
        }

        private String _proddate;
        /// <summary>
        /// Kept as a string rather than a DateTime, so any text entered is stored unparsed.
        /// </summary>
        public String ProdDate
        {
            get { return _proddate; }
            set { _proddate = value; OnPropertyChanged("ProdDate"); }
        }

        private String _mortarmixprop;
        public String MortarMixProp
        {
            get { return _mortarmixprop; }
            // The mix proportion is free text, stored as entered.
            set { _mortarmixprop = value; OnPropertyChanged("MortarMixProp"); }
        }
    }
}
