namespace Entry.AutoCollection
{
    #region 压力机实体

    /// <summary>
    /// 压力机实体
    /// </summary>
    public class RutDispEntry
    {
        /// <summary>
        /// 试验流水号
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        /// <summary>
        /// 规格号
        /// </summary>
        public int SpecSerialID { get { return _specserialid; } set { _specserialid = value; } }

        /// <summary>
        /// 规格代码
        /// </summary>
        public string SpecCode { get { return _speccode; } set { _speccode = value; } }

        /// <summary>
        /// 速率45
        /// </summary>
        public decimal? Dpmt45 { get { return _dpmt45; } set { _dpmt45 = value; } }

        /// <summary>
        /// 45t
        /// </summary>
        public decimal? T45 { get { return _t45; } set { _t45 = value; } }

        /// <summary>
        /// 速率60
        /// </summary>
        public decimal? Dpmt60 { get { return _dpmt60; } set { _dpmt60 = value; } }

        /// <summary>
        /// 60t
        /// </summary>
        public decimal? T60 { get { return _t60; } set { _t60 = value; } }

        /// <summary>
        /// 试验流水号
        /// </summary>
        string _testserialid;

        /// <summary>
        /// 规格号
        /// </summary>
        int _specserialid;

        /// <summary>
        /// 规格代码
        /// </summary>
        string _speccode;

        /// <summary>
        /// 速率45
        /// </summary>
        decimal? _dpmt45;

        /// <summary>
        /// 45t
        /// </summary>
        decimal? _t45;

        /// <summary>
        /// 速率60
        /// </summary>
        decimal? _dpmt60;

        /// <summary>
        /// 60t
        /// </summary>
        decimal? _t60;
    }

    #endregion

    #region 压力机窗体属性

    /// <summary>
    /// 压力机窗体属性
    /// </summary>
    public class AutoPressFormEntry
    {
        /// <summary>
        /// 名称索引
        /// </summary>
        public int NameIndex { get { return _nameindex; } set { _nameindex = value; } }

        /// <summary>
        /// -1 means that no name has been selected yet.
        /// </summary>
        int _nameindex = -1;

        /// <summary>
        /// 测量索引
        /// </summary>
        public int MeasIndex { get { return _measindex; } set { _measindex = value; } }

        /// <summary>
        /// 测量索引
        /// </summary>
        int _measindex = -1;

        /// <summary>
        /// 自动下一条
        /// </summary>
        public bool IsAutoNext { get { return _isautonext; } set { _isautonext = value; } }

        /// <summary>
        /// The default is off, so the form does not move to the next record unless this is enabled.
        /// </summary>
        bool _isautonext = false;

        /// <summary>
        /// 等待超时
        /// </summary>
        public int TimeOut { get { return _timeout; } set { _timeout = value; } }

        /// <summary>
        /// The default is 0. The unit and the meaning of zero are left to whatever reads this
        /// setting.
        /// </summary>
        int _timeout = 0;
    }

    #endregion
}
