/*
 * Holds one sample's test header as a serializable record: operator and time, test date, main
 * device, judgement basis, conclusion, remark, the sample's identity and mix description, and two
 * send-status flags. Only the SampleCode, SampleDesc and ProjPos setters raise OnPropertyChanged,
 * which comes from BaseEntry. Every other setter just stores its value.
 */
using System;
using Utlity;


namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test0901SampleEntry : BaseEntry
    {
        /// <summary>
        /// The field: target puts NonSerialized on the event's generated backing delegate, so
        /// subscribers are not carried into binary serialization with the entry.
        /// </summary>
        [field: NonSerialized]
        public event Test0901SampleEntrySetTModel SetTModel;

        private String _testserialid;
        private String _operator;
        /// <summary>
        /// Defaults to the moment the entry is constructed, so OperateTime has a value even if no
        /// one sets it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, so a test date can stay unset, unlike OperateTime.
        /// </summary>
        private DateTime? _testdate;
        private String _maindevice;
        private String _judgementbasis;
        private String _conclusion;
        private String _remark;
        private String _samplecode;
        private String _sampledesc;
        private String _projpos;
        private String _mixturename;
        private String _gradationtype;
        /// <summary>
        /// Both flags start at 0, the not-sent state described in their summaries.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;

        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public String Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        public String MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        public String JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        public String Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        public String Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>试样编号</summary>
        public String SampleCode
        {
            get { return _samplecode; }
            // This is one of only three setters here that raise a change notification. MixtureName
            // and GradationType change silently.
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        /// <summary>试样描述</summary>
        public String SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        /// <summary>工程部位</summary>
        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }

        /// <summary>试样类型</summary>
        public String MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; }
        }

        /// <summary>砼类别</summary>
        public String GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }

        /// <summary>试验检定前单位发送至集团状态（1为发送，0为未发送）</summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>试验检定前集团发送客户端状态（1为发送，0为未发送）</summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }
}
