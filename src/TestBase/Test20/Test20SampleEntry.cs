/*
 * Holds a serializable sample header for test 20: identity and audit fields, a representative
 * quantity with its unit, origin, sampling place and project position. Two int fields, Upload and
 * Download, start at 0. SampleCode through ProjPos call OnPropertyChanged with their property
 * names. The other fields, including Upload and Download, store their values without notifying.
 * There is no OnValueChangedCals override or callback.
 */
using System;

namespace Entry.TestBase.Test20
{
    [Serializable]
    public class Test20SampleEntry : BaseEntry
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
        /// The initializer gives the local time at construction.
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

        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set {
                _samplecode = value;
                this.OnPropertyChanged("SampleCode");
            }
        }

        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set {
                _sampledesc = value;
                this.OnPropertyChanged("SampleDesc");
            }
        }

        /// <summary>
        /// ReprQuantity is nullable, so an empty quantity stays null instead of becoming 0, and it
        /// is kept apart from the free-text Unit.
        /// </summary>
        private Nullable<decimal> _reprquantity;

        public Nullable<decimal> ReprQuantity
        {
            get { return _reprquantity; }
            set {
                _reprquantity = value;
                this.OnPropertyChanged("ReprQuantity");
            }
        }

        private string _unit;

        public string Unit
        {
            get { return _unit; }
            set {
                _unit = value;
                this.OnPropertyChanged("Unit");
            }
        }

        private string _sampleorigin;

        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                this.OnPropertyChanged("SampleOrigin");
            }
        }

        private string _smplplace;

        public string SmplPlace
        {
            get { return _smplplace; }
            set {
                _smplplace = value;
                this.OnPropertyChanged("SmplPlace");
            }
        }

        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set {
                _projpos = value;
                this.OnPropertyChanged("ProjPos");
            }
        }

        /// <summary>
        /// The explicit 0 is the same as the int default. These setters accept any int and raise no
        /// change notification, so bound views are not updated when they change.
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
