using System;

namespace Entry.AutoCollection
{
    /// <summary>
    /// 自动采集-燃烧炉法 实体类
    /// </summary>
    public class AutoBurnEntry
    {
        #region 构造

        /// <summary>
        /// 自动采集-燃烧炉法 构造函数
        /// </summary>
        public AutoBurnEntry()
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testcode;
        /// <summary>
        /// 试样流水码
        /// </summary>
        private int _specserialid;
        /// <summary>
        /// 试样编号
        /// </summary>
        private string _speccode;
        /// <summary>
        /// 设备类型
        /// </summary>
        private string _devicetypename;
        /// <summary>
        /// 设定温度
        /// </summary>
        private Nullable<decimal> _settemperature;
        /// <summary>
        /// 试样重
        /// </summary>
        private Nullable<decimal> _smplwgt;
        /// <summary>
        /// 损失重量
        /// </summary>
        private Nullable<decimal> _losswgt;
        /// <summary>
        /// 修正系数 TFOT：（加热前集料+残渣沥青总重）/（加热后集料+残渣沥青总重）
        /// </summary>
        private Nullable<decimal> _correctcoef;
        /// <summary>
        /// 时间
        /// </summary>
        private string _testtime;
        /// <summary>
        /// 时间
        /// </summary>
        private Nullable<int> _testsecond;
        /// <summary>
        /// 数据类型
        /// </summary>
        private Boolean _datatype = false;
        /// <summary>
        /// 完成采集
        /// </summary>
        private Boolean _completeid = false;


        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode { get { return _testcode; } set { _testcode = value; } }
        /// <summary>
        /// 试样流水码
        /// </summary>
        public int SpecSerialID { get { return _specserialid; } set { _specserialid = value; } }
        /// <summary>
        /// 试样编号
        /// </summary>
        public string SpecCode { get { return _speccode; } set { _speccode = value; } }
        /// <summary>
        /// 设备类型
        /// </summary>
        public string DeviceTypeName { get { return _devicetypename; } set { _devicetypename = value; } }
        /// <summary>
        /// 设定温度
        /// </summary>
        public Nullable<decimal> SetTemperature { get { return _settemperature; } set { _settemperature = value; } }
        /// <summary>
        /// 试样重
        /// </summary>
        public Nullable<decimal> SmplWgt { get { return _smplwgt; } set { _smplwgt = value; } }
        /// <summary>
        /// 损失重量
        /// </summary>
        public Nullable<decimal> LossWgt { get { return _losswgt; } set { _losswgt = value; } }
        /// <summary>
        /// 修正系数 TFOT：（加热前集料+残渣沥青总重）/（加热后集料+残渣沥青总重）
        /// </summary>
        public Nullable<decimal> CorrectCoef { get { return _correctcoef; } set { _correctcoef = value; } }
        /// <summary>
        /// 时间
        /// </summary>
        public string TestTime { get { return _testtime; } set { _testtime = value; } }
        /// <summary>
        /// 时间
        /// </summary>
        public Nullable<int> TestSecond { get { return _testsecond; } set { _testsecond = value; } }
        /// <summary>
        /// 数据类型
        /// </summary>
        public Boolean DataType { get { return _datatype; } set { _datatype = value; } }
        /// <summary>
        /// 完成采集
        /// </summary>
        public Boolean CompleteID { get { return _completeid; } set { _completeid = value; } }
        #endregion          
    }
}
