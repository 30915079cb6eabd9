/*
 * A serializable sample record for a concrete test that stores test, sample and mix details, most
 * of them as plain properties with no change notification. SpecSize is the one property whose
 * setter calls OnPropertyChanged. When OnValueChangedCals receives "SpecSize" and the value is
 * non-null, it raises the TestSetCtl event with the new size. Handlers can use this to update
 * size-dependent settings.
 */
using System;

namespace Entry.TestBase.Test05
{
     [Serializable]
    public class Test0512SampleEntry : BaseEntry
    {
        /// <summary>
        /// The event shares its name with its delegate type TestSetCtl. Its backing field is
        /// excluded from serialization, so handlers must be attached again after deserialization.
        /// </summary>
        [field: NonSerialized]
        public event TestSetCtl TestSetCtl;
        /// <summary>
        /// 试验序列
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 试验员
        /// </summary>
        private string _operator;
        /// <summary>
        /// Like most properties in this class, this setter only stores the value and does not call
        /// OnPropertyChanged. Changes made in code therefore send no notification.
        /// </summary>
        public string Operator
        {
            get { return this._operator; }
            set { this._operator = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// The default is the local time at which the record is constructed, not the time at which
        /// it is saved.
        /// </summary>
        public DateTime OperateTime
        {
            get { return this._operatetime; }
            set { this._operatetime = value; }
        }

        /// <summary>
        /// 试验日期
        /// </summary>
        private DateTime? _testdate;
        /// <summary>
        /// This is nullable, so a record can exist before a test date is entered.
        /// </summary>
        public DateTime? TestDate
        {
            get { return this._testdate; }
            set { this._testdate = value; }
        }

        /// <summary>
        /// 主体机械
        /// </summary>
        private string _maindevice;
        public string MainDevice
        {
            get { return this._maindevice; }
            set { this._maindevice = value; }
        }

        /// <summary>
        /// 判定依据
        /// </summary>
        private string _judgementbasis;
        public string JudgementBasis
        {
            get { return this._judgementbasis; }
            set { this._judgementbasis = value; }
        }

        /// <summary>
        /// 结论
        /// </summary>
        private string _conclusion;
        public string Conclusion
        {
            get { return this._conclusion; }
            set { this._conclusion = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;
        public string Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }

        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;
        public string SampleCode
        {
            get { return this._samplecode; }
            set { this._samplecode = value; }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        private string _sampledesc;
        public string SampleDesc
        {
            get { return this._sampledesc; }
            set { this._sampledesc = value; }
        }

        /// <summary>
        /// 取样地点
        /// </summary>
        private string _smplplace;
        public string SmplPlace
        {
            get { return this._smplplace; }
            set { this._smplplace = value; }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        private string _projpos;
        public string ProjPos
        {
            get { return this._projpos; }
            set { this._projpos = value; }
        }

        /// <summary>
        /// 混凝土种类
        /// </summary>
        private string _concretetype;
        public string ConcreteType
        {
            get { return this._concretetype; }
            set { this._concretetype = value; }
        }

        /// <summary>
        /// 设计强度等级
        /// </summary>
        private string _designstrth;
        public string DesignStrth
        {
            get { return this._designstrth; }
            set { this._designstrth = value; }
        }

        /// <summary>
        /// 水泥品种及强度等级
        /// </summary>
        private string _cementgrade;
        public string CementGrade
        {
            get { return this._cementgrade; }
            set { this._cementgrade = value; }
        }

        /// <summary>
        /// 规格尺寸
        /// </summary>
        private string _specsize;
        public string SpecSize
        {
            get { return this._specsize; }
            set
            {
                this._specsize = value;
                // This is the only setter here that notifies. That is what allows the specimen
                // size to reach OnValueChangedCals and then TestSetCtl.
                OnPropertyChanged("SpecSize");
            }
        }

        /// <summary>
        /// 养护方式
        /// </summary>
        private string _maintenmode;
        public string MaintenMode
        {
            get { return this._maintenmode; }
            set { this._maintenmode = value; }
        }

        /// <summary>
        /// 设计坍落度
        /// </summary>
        private string _designslump;
        public string DesignSlump
        {
            get { return this._designslump; }
            set { this._designslump = value; }
        }

        /// <summary>
        /// 配合比
        /// </summary>
        private string _mixprop;
        public string MixProp
        {
            get { return this._mixprop; }
            set { this._mixprop = value; }
        }

        /// <summary>
        /// 掺合料
        /// </summary>
        private string _admixture;
        public string Admixture
        {
            get { return this._admixture; }
            set { this._admixture = value; }
        }

        /// <summary>
        /// 添加剂
        /// </summary>
        private string _otheradmixture;
        public string OtherAdmixture
        {
            get { return this._otheradmixture; }
            set { this._otheradmixture = value; }
        }

        /// <summary>
        /// 上传
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// Upload and Download start at 0 and are plain integer flags with no notification.
        /// </summary>
        public int Upload
        {
            get { return this._upload; }
            set { this._upload = value; }
        }

        /// <summary>
        /// 下载
        /// </summary>
        private int _download = 0;
        public int Download
        {
            get { return this._download; }
            set { this._download = value; }
        }

        /// <summary>
        /// Only SpecSize is handled, and base.OnValueChangedCals is not called from here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            if (propertyName == "SpecSize")
            {
                // When SpecSize is cleared to null, no event is raised, so handlers keep the last
                // size they received.
                if (this.SpecSize != null && this.TestSetCtl != null)
                    this.TestSetCtl(this.SpecSize);
            }
        }
    }
}
