/*
 * Holds sample information for a test record and notifies listeners when the AsphType value
 * changes. Most sample properties raise OnPropertyChanged with their own name, while the header
 * properties are plain accessors. OnValueChangedCals acts only on the name "AsphType": when a type
 * is set and a handler is attached, it invokes the TestSetCtl event with that value. Handlers live
 * in a NonSerialized delegate field, so they are not written out and must be reattached after
 * loading.
 */
using System;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test0801SampleEntry : BaseEntry
    {
        /// <summary>
        /// Backing delegate for the TestSetCtl event; NonSerialized keeps handlers out of the
        /// serialized form.
        /// </summary>
        [NonSerialized]
        private TestSetCtl arg;
        /// <summary>
        /// The custom accessors lock on this instance, so concurrent add and remove calls cannot
        /// lose a handler during the read-modify-write of += and -=.
        /// </summary>
        public event TestSetCtl TestSetCtl
        {
            add
            {
                lock (this)
                {
                    arg += value;
                }
            }
            remove
            {
                lock (this)
                {
                    arg -= value;
                }
            }
        }
        #region 字段
        private string _testserialid;

        private string _operator;
        /// <summary>
        /// Defaults to the moment the object is constructed.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        private DateTime? _testdate;

        private string _maindevice;

        private string _judgementbasis;

        private string _conclusion;

        private string _remark;


        #region 样品信息字段
        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;
        /// <summary>
        /// 样品名称规格
        /// </summary>

        private string _sampledesc;
        /// <summary>
        /// 代表数量
        /// </summary>
        private decimal? _reprquantity;
        /// <summary>
        /// 代表数量单位
        /// </summary>
        private string _unit;
        /// <summary>
        /// 样品来源
        /// </summary>
        private string _sampleorigin;
        /// <summary>
        /// 取样部位
        /// </summary>

        private string _smplplace;
        /// <summary>
        /// 工程部位
        /// </summary>

        private string _projpos;

        /// <summary>
        /// 沥青类型
        /// </summary>

        private string _asphtype;
        /// <summary>
        /// 沥青标号
        /// </summary>

        private string _asphgrade;
        /// <summary>
        /// 生产日期
        /// </summary>
        private string _proddate;


        #endregion

        #endregion
        #region 属性
        /// <summary>
        /// The header properties store values without calling OnPropertyChanged, unlike the sample
        /// properties below.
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

        #region 样品信息属性
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                // Each notification passes the exact property name, and OnValueChangedCals
                // compares names as strings, so a renamed property must keep these literals in
                // step.
                this.OnPropertyChanged("SampleCode");
            }
        }

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("SampleDesc");
            }
        }
        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                OnPropertyChanged("ReprQuantity");
            }
        }
        /// <summary>
        /// 代表数量单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }
        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("SampleOrigin");
            }
        }
        /// <summary>
        /// 取样部位
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                OnPropertyChanged("SmplPlace");
            }
        }
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                OnPropertyChanged("ProjPos");
            }
        }

        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set
            {
                _asphtype = value;
                // "AsphType" is the one name OnValueChangedCals acts on.
                OnPropertyChanged("AsphType");
            }
        }
        /// <summary>
        /// 沥青标号
        /// </summary>
        public string AsphGrade
        {
            get { return _asphgrade; }
            set
            {
                _asphgrade = value;
                OnPropertyChanged("AsphGrade");
            }
        }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string ProdDate
        {
            // ProdDate is kept as text, not a date, so no parsing or validation happens here.
            get { return _proddate; }
            set
            {
                _proddate = value;
                OnPropertyChanged("ProdDate");
            }
        }
        #endregion

        #endregion


        /// <summary>
        /// 是否上传
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// 是否下载
        /// </summary>
        private int _download = 0;

        /// <summary>
        /// 是否上传
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        /// <summary>
        /// 是否下载
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// 公式计算组分值
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // Any other property name falls through with no effect; no base handling is called
            // here.
            if (propertyName == "AsphType")
            {
                // A null type or no subscriber skips the call, but an empty string still raises
                // the event.
                if (this.AsphType != null && arg != null)
                {
                    arg(AsphType);
                }
            }
        }
    }
}
