/*
 * Holds a serializable sample header: identity, operator and timestamp fields, judgement text,
 * sample and location descriptions, and a nullable SetValue. The first eight properties are plain
 * storage. SampleCode through SetValue call OnPropertyChanged with their own property names after
 * storing the value. The class does not override OnValueChangedCals, so no value is forwarded to a
 * callback.
 */
using System;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test1405SampleEntry : BaseEntry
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
        /// OperateTime gets the local time at construction and keeps it unless it is set again.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        private Nullable<DateTime> _testdate;

        public Nullable<DateTime> TestDate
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
        /// Each notifying setter passes a string literal that must match the property name. If a
        /// property is renamed and its string is not, listeners that match by name stop seeing the
        /// change.
        /// </summary>
        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                this.OnPropertyChanged("SampleCode");
            }
        }

        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                this.OnPropertyChanged("SampleDesc");
            }
        }

        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                this.OnPropertyChanged("ProjPos");
            }
        }

        private string _structtype;

        public string StructType
        {
            get { return _structtype; }
            set
            {
                _structtype = value;
                this.OnPropertyChanged("StructType");
            }
        }

        private string _roadgrade;

        public string RoadGrade
        {
            get { return _roadgrade; }
            set
            {
                _roadgrade = value;
                this.OnPropertyChanged("RoadGrade");
            }
        }

        /// <summary>
        /// Unlike Test140302Entry.SetValue, this setter only calls OnPropertyChanged and does not
        /// go through OnValueChangedCals.
        /// </summary>
        private Nullable<decimal> _setvalue;

        public Nullable<decimal> SetValue
        {
            get { return _setvalue; }
            set { _setvalue = value;
            this.OnPropertyChanged("SetValue");
            }
        }
    }
}
