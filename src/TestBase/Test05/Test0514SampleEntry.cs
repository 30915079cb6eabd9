/*
 * Holds the sample-level record for one admixture homogeneity test: identification, operator and
 * times, sample and concrete-mix description, judgement basis and conclusion, and upload/download
 * flags. Every property is a plain get/set over its own private field, with no validation, no
 * derived values and no change notification. So any value, including null or empty strings, is
 * stored exactly as given. The only state that is not a simple default is OperateTime, which
 * starts as the creation time, and the event, which is kept out of serialization.
 */
using System;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 外加剂匀质性试验试样Entry
    /// </summary>
    [Serializable]
    public class Test0514SampleEntry : BaseEntry
    {
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate, so subscribed
        /// handlers are not written out with the entry and the event has no handlers after
        /// deserialization; without it, serializing the entry would also try to serialize every
        /// subscriber.
        /// </summary>
        [field: NonSerialized]
        public event TestSetCtl TestSetCtl;

        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Set when the instance is created, so a new entry reports its creation time until
        /// OperateTime is assigned; a deserialized entry gets the stored value instead.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable so that "no test date yet" stays distinct from DateTime.MinValue; nothing here
        /// checks it against OperateTime or SpecDate.
        /// </summary>
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _projpos;
        private string _concretetype;
        private string _designstrth;
        private string _cementgrade;
        private string _specsize;
        private string _maintenmode;
        private string _mixprop;
        private string _admixture;
        private string _otheradmixture;
        /// <summary>
        /// Also nullable and independent of TestDate; the class does not enforce that sampling
        /// precedes testing.
        /// </summary>
        private DateTime? _specdate;
        /// <summary>
        /// Upload and Download start at 0 and accept any int; nothing in this class limits them to
        /// 0 or 1 or changes them itself.
        /// </summary>
        private Int32 _upload = 0;
        private Int32 _download = 0;

        /// <summary>
        /// 试验编号
        /// 对应模板
        /// TB-JC-2-074-001
        /// TestSerialID_TB-JC-2-074-001
        /// </summary>
        public  string TestSerialID
        {
            get { return _testserialid; }
            // Like every setter in this class, it stores the value unchanged and raises no
            // notification, so bound views are not told of the update.
            set { _testserialid = value; }
        }

        /// <summary>
        /// 检测人姓名（本次试验的操作人员）
        /// </summary>
        public  string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 最后保存时间
        /// （本次试验的操作时间）
        /// </summary>
        public  DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 检测日期
        /// </summary>
        public  DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// 主设备
        /// </summary>
        public  string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        /// <summary>
        /// 判定依据
        /// </summary>		
        public  string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        /// <summary>
        /// 试验结论
        /// </summary>
        public  string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public  string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 试样编号
        /// </summary>		
        public  string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        /// <summary>
        /// 试样描述
        /// </summary>
        public  string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }

        /// <summary>
        /// 取样地点
        /// </summary>
        public  string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        public  string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        /// <summary>
        /// 混凝土种类
        /// </summary>
        public  string ConcreteType
        {
            get { return _concretetype; }
            set { _concretetype = value; }
        }

        /// <summary>
        /// 设计强度
        /// </summary>
        public  string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; }
        }

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        public  string CementGrade
        {
            get { return _cementgrade; }
            set { _cementgrade = value; }
        }

        /// <summary>
        /// 试件尺寸
        /// </summary>
        public  string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; }
        }

        /// <summary>
        /// 养护方式
        /// </summary>
        public  string MaintenMode
        {
            get { return _maintenmode; }
            set { _maintenmode = value; }
        }

        /// <summary>
        /// 配合比
        /// </summary>
        public  string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; }
        }

        /// <summary>
        /// 外加剂
        /// </summary>
        public  string Admixture
        {
            // Admixture and OtherAdmixture are separate fields; setting one neither clears nor
            // checks the other.
            get { return _admixture; }
            set { _admixture = value; }
        }

        /// <summary>
        /// 外加剂（其它）
        /// </summary>
        public  string OtherAdmixture
        {
            get { return _otheradmixture; }
            set { _otheradmixture = value; }
        }

        /// <summary>
        /// 取样日期
        /// </summary>
        public  DateTime? SpecDate
        {
            get { return _specdate; }
            set { _specdate = value; }
        }

        /// <summary>
        /// 是否已上传
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>
        /// 是否已下载
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }
}
