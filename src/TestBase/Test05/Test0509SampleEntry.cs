/*
 * Holds the report header and concrete sample details of a test record as a serializable entry.
 * Report fields such as serial number, operator, dates, device, basis, conclusion, remark and the
 * upload and download counters are plain stored values. Sample fields raise OnPropertyChanged with
 * their own property name when set. OnValueChangedCals acts on one name only: for "SpecSize" it
 * passes the current specimen size to whatever handlers are subscribed to the TestSetCtl event.
 * The handler list is excluded from serialization, so a restored entry starts with no subscribers.
 */
using System;
using System.Runtime.CompilerServices;


namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test0509SampleEntry : BaseEntry
    {
        /// <summary>
        /// 数据改变后，要立即改变的一些控件
        /// </summary>
        [field: NonSerialized]
        TestSetCtl awm;
        /// <summary>
        /// Both accessors are marked Synchronized, so on this instance method they lock the entry
        /// itself while combining or removing the delegate, and two threads subscribing at once
        /// cannot lose a handler.
        /// </summary>
        public event TestSetCtl TestSetCtl
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { awm += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { awm -= value; }
        }

        /// <summary>
        /// Only the name "SpecSize" is handled; every other name does nothing here, and the base
        /// implementation is not called.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            if (propertyName == "SpecSize")
            {
                // A null SpecSize is not forwarded, and awm is null while nobody is subscribed, so
                // invoking it without this check would throw a NullReferenceException.
                if (SpecSize != null && awm != null)
                {
                    // A multicast delegate calls each subscribed handler in the order it was
                    // added, each receiving the same SpecSize string.
                    awm(SpecSize);
                }
            }
        }


        string _testserialid;           //报告编号  
        string _operator;               //操作员     
        /// <summary>
        /// Starts as the moment the entry is constructed, so a new record carries its creation time
        /// until a caller overwrites it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;      //操作时间，目前设定为今天  
        /// <summary>
        /// Nullable, so a record with no test date yet holds null instead of DateTime.MinValue.
        /// </summary>
        DateTime? _testdate;             //试验日期   
        string _maindevice;             //试验设备   
        string _judgementbasis;         //判定依据   
        string _conclusion;             //判定结果   
        string _remark;                 //补充说明 
        
        /// <summary>
        /// Upload and Download start at 0 and change only through their setters, which raise no
        /// notification.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;

        string _samplecode;             //混凝土一包   
        string _sampledesc;             //混凝土名称   
        string _smplplace;              //取样部位   
        public string SmplPlace
        {
            get { return _smplplace; }
            // The string passed to OnPropertyChanged must match the property name, so renaming the
            // property means updating this literal as well.
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }        
        string _concretetype;           //砼种类     
        string _designstrth;            //终检强度等级
        string _cementgrade;            //水泥强度等级
        string _specsize;               //试件规格   
        string _maintenmode;            //养护方式   
        string _mixprop;                //混凝土配合比
        string _admixture;              //外加剂种类
        string _otheradmixture;         //其他外加剂种类

        #region 私有变量
        #endregion

        #region 公有属性
        /// <summary>
        /// Unlike the sample properties further down, these report properties store their value
        /// without raising any change notification.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public string Operator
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


        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// Each sample property raises OnPropertyChanged with its own name right after storing the
        /// value.
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        public string ConcreteType
        {
            get { return _concretetype; }
            set { _concretetype = value; OnPropertyChanged("ConcreteType"); }
        }

        public string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; OnPropertyChanged("DesignStrth"); }
        }

        public string CementGrade
        {
            get { return _cementgrade; }
            set { _cementgrade = value; OnPropertyChanged("CementGrade"); }
        }


        /// <summary>
        /// 关键信息用于插入与修改
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            // This setter raises "SpecSize", which is the one name OnValueChangedCals reacts to.
            set { _specsize = value; OnPropertyChanged("SpecSize"); }
        }

        public string MaintenMode
        {
            get { return _maintenmode; }
            set { _maintenmode = value; OnPropertyChanged("MaintenMode"); }
        }

        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; OnPropertyChanged("MixProp"); }
        }

        public string Admixture
        {
            get { return _admixture; }
            set { _admixture = value; OnPropertyChanged("Admixture"); }
        }

        public string OtherAdmixture
        {
            get { return _otheradmixture; }
            set { _otheradmixture = value; OnPropertyChanged("OtherAdmixture"); }
        }

        /// <summary>
        /// Upload and Download are plain integer counters with no range check.
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #endregion
    }
}
