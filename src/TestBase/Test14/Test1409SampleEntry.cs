/*
 * Serializable record of a test's administrative and sample fields, extended with StructType,
 * RoadGrade, wOpti and dMaxDry. It exposes a TestSetCtl event. When OnValueChangedCals is called
 * with "dMaxDry", the current dMaxDry value is passed to every subscriber. The property setters
 * themselves raise OnPropertyChanged and do not call OnValueChangedCals.
 */
using System;
using System.Runtime.CompilerServices;
namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test1409SampleEntry : BaseEntry
    {
        DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Subscribers are excluded from serialization, so after deserialization this field is null
        /// and handlers must be attached again.
        /// </summary>
        [NonSerialized]
        private TestSetCtl avs;

        public event TestSetCtl TestSetCtl
        {
            // Synchronized on an instance accessor locks on the object itself, so concurrent add
            // and remove calls cannot lose a handler while delegates are combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                avs += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                avs -= value;
            }
        }

        #region Property

        /// <summary>
        /// Properties from TestSerialID through Remark store without notifying. From SampleCode on,
        /// each setter raises OnPropertyChanged.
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

        /// <summary>
        /// This is backed by _operatetime, which is set to the construction time and is never null.
        /// </summary>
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

        private string _structtype;
        public string StructType
        {
            set { _structtype = value; OnPropertyChanged("StructType"); }
            get { return _structtype; }
        }

        private string _roadgrade;
        public string RoadGrade
        {
            set { _roadgrade = value; OnPropertyChanged("RoadGrade"); }
            get { return _roadgrade; }
        }

        private decimal? _wopti;
        public decimal? wOpti
        {
            set { _wopti = value; OnPropertyChanged("wOpti"); }
            get { return _wopti; }
        }

        private decimal? _dmaxdry;
        public decimal? dMaxDry
        {
            set { _dmaxdry = value; OnPropertyChanged("dMaxDry"); }
            get { return _dmaxdry; }
        }
        #endregion

        /// <summary>
        /// 选择指标后更新下面指标的对应取值
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base implementation is not called, so any base handling is replaced. Every
            // property name except "dMaxDry" is ignored.
            if (propertyName == "dMaxDry")
            {
                // The null check skips the call when no handler is attached, since invoking a null
                // delegate would throw.
                if (avs != null)
                    avs(this.dMaxDry);
            }
        }
    }
}
