/*
 * Holds one sample registration record as plain header properties. Only SampleCode, SampleDesc and
 * ProjPos raise OnPropertyChanged when assigned, so bindings update for those three alone.
 * Handlers for SetTModel are kept in a private delegate field that is excluded from serialization.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 样品登记实体
    /// </summary>
    [Serializable]
    public class Test0706SampleEntry : BaseEntry
    {
        #region 公有可序列号变量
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
        /// Defaults to the local time at construction, not at save time.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            set { _operatetime = value; }
            get { return _operatetime; }
        }

        private System.DateTime? _testdate;
        public System.DateTime? TestDate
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

        /// <summary>
        /// The notification passes the property name as a literal string, which must match the
        /// property exactly for bindings to pick up the change.
        /// </summary>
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

        /// <summary>
        /// MixtureName, GradationType and the fields below raise no change notification, unlike the
        /// three properties above.
        /// </summary>
        private string _mixturename;
        public string MixtureName
        {
            set { _mixturename = value; }
            get { return _mixturename; }
        }

        private string _gradationtype;
        public string GradationType
        {
            set { _gradationtype = value; }
            get { return _gradationtype; }
        }

        /// <summary>
        /// Upload and Download start at 0, and neither setter checks the value it stores.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }

        private int _download = 0;
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }
        #endregion

        #region 为了加载数据，采用的事件

        /// <summary>
        /// The event uses explicit add and remove accessors, so its backing delegate is an ordinary
        /// field that can carry [NonSerialized]. As a result, handlers are not serialized, and the
        /// field is null after deserialization until handlers subscribe again.
        /// </summary>
        [NonSerialized]
        private Test0706SampleEntrySetTModel setTModel;
        public event Test0706SampleEntrySetTModel SetTModel
        {
            add { setTModel += value; }
            remove { setTModel -= value; }
        }

        #endregion
    }
}
