using System;

namespace Entry.AutoCollection
{
    /// <summary>
    /// 自动采集_针入度 明细 实体类
    /// </summary>
    public class AutoPeneDetailEntry
    {
        #region 构造

		/// <summary>
		/// 自动采集_针入度 明细 构造函数
		/// </summary>
        public AutoPeneDetailEntry()
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 自动流水
        /// </summary>
        private int _code;
        /// <summary>
        /// 采集点
        /// </summary>
        private string _orgCode;

        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testSerialID;
        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testCode;
        /// <summary>
        /// 试样流水码
        /// </summary>
        private int _specSerialID;
        /// <summary>
        /// 试样编号
        /// </summary>
        private string _specCode;
        /// <summary>
        /// 设备类型
        /// </summary>
        private string _deviceTypeName;
        /// <summary>
        /// 针入度试验编号
        /// </summary>
        private Nullable<int> _peneSerial;
        /// <summary>
        /// 针入度
        /// </summary>
        private Nullable<decimal> _penetration;
        /// <summary>
        /// 温度
        /// </summary>
        private Nullable<decimal> _temperature;
        /// <summary>
        /// 删除原因
        /// </summary>
        private string _delReason;
        /// <summary>
        /// 数据类型
        /// </summary>
        private Boolean _dataType = false;
        /// <summary>
        /// 删除标识
        /// </summary>
        private Boolean _delID = false;
        /// <summary>
        /// 删除日期
        /// </summary>
        private Nullable<DateTime> _delData;
        /// <summary>
        /// 采集完成
        /// </summary>
        private Boolean _completeID = false;

        /// <summary>
        /// 自动流水
        /// </summary>
        public int Code { get { return _code; } set { _code = value; } }
        /// <summary>
        /// 采集点
        /// </summary>
        public string orgCode { get { return _orgCode; } set { _orgCode = value; } }

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID { get { return _testSerialID; } set { _testSerialID = value; } }
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode { get { return _testCode; } set { _testCode = value; } }
        /// <summary>
        /// 试样流水码
        /// </summary>
        public int SpecSerialID { get { return _specSerialID; } set { _specSerialID = value; } }
        /// <summary>
        /// 试样编号
        /// </summary>
        public string SpecCode { get { return _specCode; } set { _specCode = value; } }
        /// <summary>
        /// 设备类型
        /// </summary>
        public string DeviceTypeName { get { return _deviceTypeName; } set { _deviceTypeName = value; } }
        /// <summary>
        /// 针入度试验编号
        /// </summary>
        public Nullable<int> PeneSerial { get { return _peneSerial; } set { _peneSerial = value; } }
        /// <summary>
        /// 针入度
        /// </summary>
        public Nullable<decimal> Penetration { get { return _penetration; } set { _penetration = value; } }
        /// <summary>
        /// 温度
        /// </summary>
        public Nullable<decimal> Temperature { get { return _temperature; } set { _temperature = value; } }
        /// <summary>
        /// 数据类型
        /// </summary>
        public Boolean DataType { get { return _dataType; } set { _dataType = value; } }
        /// <summary>
        /// 删除标识
        /// </summary>
        public Boolean DelID { get { return _delID; } set { _delID = value; } }
        /// <summary>
        /// 删除原因
        /// </summary>
        public string DelReason { get { return _delReason; } set { _delReason = value; } }
        /// <summary>
        /// 删除日期
        /// </summary>
        public Nullable<DateTime> DelData { get { return _delData; } set { _delData = value; } }
        /// <summary>
        /// 采集完成
        /// </summary>
        public Boolean CompleteID { get { return _completeID; } set { _completeID = value; } }
        #endregion          
    }
}
