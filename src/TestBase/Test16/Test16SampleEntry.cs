/*
 * Holds a serializable sample header with structure, design strength and concrete type fields. The
 * sample and location properties notify through OnPropertyChanged, while the identity and audit
 * fields are plain storage. OnValueChangedCals forwards a non-null ConcreteType to the TestSetCtl
 * action, so the owner can adjust to the chosen type.
 */
using System;

namespace Entry.TestBase.Test16
{
    [Serializable]
    public class Test16SampleEntry : BaseEntry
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
        /// Set to the local time when the object is constructed.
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

        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set {
                _projpos = value;
                this.OnPropertyChanged("ProjPos");
            }
        }

        private string _structure;

        public string Structure
        {
            get { return _structure; }
            set {
                _structure = value;
                this.OnPropertyChanged("Structure");
            }
        }

        private string _designstrth;

        public string DesignStrth
        {
            get { return _designstrth; }
            set
            {
                _designstrth = value;
                this.OnPropertyChanged("DesignStrth");
            }
        }

        /// <summary>
        /// ConcreteType starts with a non-null default literal, so a fresh entry already has a
        /// value to pass when OnValueChangedCals runs.
        /// </summary>
        private string _concretetype = "一般混凝土";

        public string ConcreteType
        {
            get { return _concretetype; }
            set
            {
                _concretetype = value;
                this.OnPropertyChanged("ConcreteType");
            }
        }

        /// <summary>
        /// TestSetCtl is a public field rather than an event, so assigning it replaces any earlier
        /// handler. As a NonSerialized field, it is null after deserialization until it is assigned
        /// again.
        /// </summary>
        [NonSerialized]
        public Action<string> TestSetCtl;

        /// <summary>
        /// The base version is not called. Only "ConcreteType" is handled, and a null ConcreteType
        /// skips the call, so the handler keeps acting on the last non-null type.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            if (propertyName == "ConcreteType")
            {
                if (ConcreteType != null)
                {
                    if (TestSetCtl != null)
                    {
                        TestSetCtl(ConcreteType);
                    }
                }
            }
        }
    }
}
