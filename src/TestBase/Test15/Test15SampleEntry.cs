/*
 * Holds the main sample record of a foundation bearing-capacity test: identifiers, operator and
 * time, test date, equipment, judgement basis, conclusion, remark, and the sample's code,
 * description, position, soil type and design bearing value. The last five setters raise
 * OnPropertyChanged with their own name. The rest store their value silently, so a bound view sees
 * changes to them only when something else refreshes it.
 */
using System;
namespace Entry.TestBase.Test15
{
    /// <summary>
    /// 地基承载力-样本主表
    /// </summary>
    [Serializable]
    public class Test15SampleEntry : BaseEntry
    {
        /// <summary>
        /// A string key, set without notification.
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 样本号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _operator;
        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        //操作时间
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Defaults to the local time at construction, so an unsaved sample shows its creation time
        /// until a caller sets it.
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        /// <summary>
        /// 试验日期
        /// </summary>
        private Nullable<DateTime> _testdate;
        /// <summary>
        /// Nullable, so a sample without a test date stays null instead of DateTime.MinValue.
        /// </summary>
        public Nullable<DateTime> TestDate
        {
            get { return _testdate; }
            set { _testdate = value;
        }
        }
        private string _maindevice;
        /// <summary>
        /// 主要仪器设备
        /// </summary>
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        private string _judgementbasis;
        /// <summary>
        /// 判定依据
        /// </summary>
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        private string _conclusion;

        /// <summary>
        /// 结论
        /// </summary>
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }
        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _samplecode;
        /// <summary>
        /// 样本编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }
        private string _sampledesc;
        /// <summary>
        /// 样本描述
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }
        private string _projpos;
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }
        private string _basesoiltype;
        /// <summary>
        /// 地基土类型
        /// </summary>
        public string BaseSoilType
        {
            get { return _basesoiltype; }
            set { _basesoiltype = value; OnPropertyChanged("BaseSoilType"); }
        }
        /// <summary>
        /// Nullable decimal, so an absent design value is kept apart from 0.
        /// </summary>
        private decimal? _designpbear;
        /// <summary>
        /// 设计承载力特征值
        /// </summary>
        public decimal? DesignPBear
        {
            get { return _designpbear; }
            set { _designpbear = value; OnPropertyChanged("DesignPBear"); }
        }
    }
}
