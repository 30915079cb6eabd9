/*
 * Holds the header record of one sample test: identifiers, operator and dates, equipment,
 * judgement basis and conclusion, sample and batch details, strand specification and count,
 * JackModel, Favg and two transfer counters. Every property is a plain wrapper around its field.
 * No setter here calls OnPropertyChanged or OnValueChangedCals, so nothing is recalculated or
 * redrawn when these values change. Nullable numbers and dates let an unentered value stay null
 * instead of defaulting to zero.
 */
using System;
using Utlity;
namespace Entry.TestBase.Test11
{
    /// <summary>
    /// No field in this class is marked NonSerialized, so every value below is serialized with the
    /// object.
    /// </summary>
    [Serializable]
    public class Test12SampleEntry : BaseEntry
    {
        /// <summary>
        /// Stored as given, with no format check; null until assigned.
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 测试序列ID
        /// </summary>
        public string TestSerialID { set { _testserialid = value; } get { return _testserialid; } }
        /// <summary>
        /// 操作人
        /// </summary>
        private string _operator;

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        /// <summary>
        /// Not nullable, unlike TestDate: the field starts at the local time the object is
        /// constructed, so a new entry carries a time even if none is ever set.
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        /// <summary>
        /// 测试日期
        /// </summary>
        private DateTime? _testdate;

        /// <summary>
        /// Stays null until a test date is entered, so an unset date can be told apart from a real
        /// one.
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        /// <summary>
        /// 主试设备
        /// </summary>
        private string _maindevice;

        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        /// <summary>
        /// 判定依据
        /// </summary>
        private string _judgementbasis;

        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        /// <summary>
        /// 结论
        /// </summary>
        private string _conclusion;

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        /// <summary>
        /// 样品描述
        /// </summary>
        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        /// <summary>
        /// 代表批量
        /// </summary>
        private decimal? _reprquantity;

        /// <summary>
        /// A decimal, so a fractional batch size is kept; Unit is stored separately and is never
        /// applied to this value here.
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        private string _unit;

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        /// <summary>
        /// 生产厂家
        /// </summary>
        private string _manufacturer;

        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }
        /// <summary>
        /// 取样部位
        /// </summary>
        private string _smplplace;

        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        /// <summary>
        /// 工程用途
        /// </summary>
        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        /// <summary>
        /// 样品类型
        /// </summary>
        private string _sampletype;

        public string SampleType
        {
            get { return _sampletype; }
            set { _sampletype = value; }
        }
        /// <summary>
        /// 钢绞线规格
        /// </summary>
        private string _steelspcf;

        public string SteelSpcf
        {
            get { return _steelspcf; }
            set { _steelspcf = value; }
        }

        /// <summary>
        /// 钢绞线数量
        /// </summary>
        private int? _steelquantity;

        /// <summary>
        /// A whole-number count, null when not entered.
        /// </summary>
        public int? SteelQuantity
        {
            get { return _steelquantity; }
            set { _steelquantity = value; }
        }
        /// <summary>
        /// 锚具型号
        /// </summary>
        private string _jackmodel;

        public string JackModel
        {
            get { return _jackmodel; }
            set { _jackmodel = value; }
        }

        /// <summary>
        /// 力值平均值
        /// </summary>
        private decimal? _favg;

        /// <summary>
        /// Stored as given; nothing in this class derives it from other values.
        /// </summary>
        public decimal? Favg
        {
            get { return _favg; }
            set { _favg = value; }
        }

        /// <summary>
        /// Upload and Download start at 0 rather than null, and this class only stores them.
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
