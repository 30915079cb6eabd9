/*
 * Records one snapshot of a press's control settings for its history: identity and serial port,
 * the set and control stage step sizes and cycles, peak and trough limits, yield and platform
 * windows, pressure thresholds, connection and collection options, and the operator and time.
 * Every property is a direct get and set over its backing field with no validation, so nulls,
 * out-of-range numbers and reversed pairs are stored as given. Several settings are held as raw
 * numbers or a bool even though matching enums exist, so callers convert on reading. A
 * parameterless refresh callback type is declared alongside.
 */
using System;

namespace Entry.DeviceManage.SubItem2
{
    /// <summary>
    /// Parameterless void callback type; this class never raises it.
    /// </summary>
    public delegate void DeviceOtherDetailEntryRefreshData();
    public class PressSetHisEntry
    {
        #region Fields
        private int _code;
        private String _pressname;
        private int? _pressmeasure;
        private String _serialport;
        private decimal? _initialvalue;
        private decimal? _setstepsize;
        private decimal? _setcycle;
        private decimal? _controlstepsize;
        private decimal? _proportionpeak;
        private decimal? _controlcycle;
        private decimal? _accuracy;
        private decimal? _controlpeak;
        private decimal? _controlinitial;
        private int? _sawtoothwindowwidth;
        private int? _yieldupperlimit;
        private int? _yieldlowerlimit;
        private int? _platformmaxwidth;
        private int? _platformminwidth;
        private int? _pressaccessplcserial;
        private decimal? _pressprecision;
        private int? _initialpressure;
        private int? _faulttolerantpressure;
        private int? _accessmode;
        /// <summary>
        /// Starts false, so displacement collection is off unless a caller sets it.
        /// </summary>
        private bool _getdisplacementdata=false;
        private int? _stoppressure;
        private int? _collectionfrequency;
        /// <summary>
        /// Set at construction, so an unassigned OperationDate is the creation time, not
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _operationdate = DateTime.Now;
        private string _operator;
        #endregion Fields

        public PressSetHisEntry() { }


        /// <summary>
        /// Defaults to 0 until assigned; nothing here makes it unique.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public String PressName
        {
            get { return _pressname; }
            set { _pressname = value; }
        }
        /// <summary>
        /// 整体量程
        /// </summary>
        public int? PressMeasure
        {
            get { return _pressmeasure; }
            set { _pressmeasure = value; }
        }
        /// <summary>
        /// 串口
        /// </summary>
        public String SerialPort
        {
            get { return _serialport; }
            set { _serialport = value; }
        }
        /// <summary>
        /// 初始破坏值
        /// </summary>
        public decimal? InitialValue
        {
            // Kept apart from InitialPressure and typed decimal rather than int; neither setter
            // updates the other.
            get { return _initialvalue; }
            set { _initialvalue = value; }
        }
        /// <summary>
        /// 设定阶段步长
        /// </summary>
        public decimal? SetStepSize
        {
            get { return _setstepsize; }
            set { _setstepsize = value; }
        }
        /// <summary>
        /// 设定阶段周期
        /// </summary>
        public decimal? SetCycle
        {
            get { return _setcycle; }
            set { _setcycle = value; }
        }
        /// <summary>
        /// 调控阶段步长,分比
        /// </summary>
        public decimal? ControlStepSize
        {
            // Described as a ratio, like ProportionPeak and Accuracy, yet the setter checks no
            // range.
            get { return _controlstepsize; }
            set { _controlstepsize = value; }
        }
        /// <summary>
        /// 调控阶段最大设定值,比例
        /// </summary>
        public decimal? ProportionPeak
        {
            get { return _proportionpeak; }
            set { _proportionpeak = value; }
        }
        /// <summary>
        /// 调控阶段周期
        /// </summary>
        public decimal? ControlCycle
        {
            get { return _controlcycle; }
            set { _controlcycle = value; }
        }
        /// <summary>
        /// 调控阶段波谷精度,比例
        /// </summary>
        public decimal? Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }
        /// <summary>
        /// 调控极限值
        /// </summary>
        public decimal? ControlPeak
        {
            // ControlInitial is described as this value's lower limit, but neither setter checks
            // the pair's order.
            get { return _controlpeak; }
            set { _controlpeak = value; }
        }
        /// <summary>
        /// 调控极限值下限
        /// </summary>
        public decimal? ControlInitial
        {
            get { return _controlinitial; }
            set { _controlinitial = value; }
        }
        /// <summary>
        /// 波谷检测窗口宽度
        /// </summary>
        public int? SawtoothWindowWidth
        {
            // Nullable int with no bound checked; zero or negative values are kept as set.
            get { return _sawtoothwindowwidth; }
            set { _sawtoothwindowwidth = value; }
        }
        /// <summary>
        /// 屈服压力上限
        /// </summary>
        public int? YieldUpperLimit
        {
            // Paired with YieldLowerLimit; no check keeps the lower value at or below the upper,
            // so readers must handle a reversed or half-null pair.
            get { return _yieldupperlimit; }
            set { _yieldupperlimit = value; }
        }
        /// <summary>
        /// 屈服压力下限
        /// </summary>
        public int? YieldLowerLimit
        {
            get { return _yieldlowerlimit; }
            set { _yieldlowerlimit = value; }
        }
        /// <summary>
        /// 屈服平台阶段宽度上限
        /// </summary>
        public int? PlatformMaxWidth
        {
            // Same unchecked pairing as the yield limits, here with PlatformMinWidth.
            get { return _platformmaxwidth; }
            set { _platformmaxwidth = value; }
        }
        /// <summary>
        /// 屈服平台阶段宽度下限
        /// </summary>
        public int? PlatformMinWidth
        {
            get { return _platformminwidth; }
            set { _platformminwidth = value; }
        }
        /// <summary>
        /// 连接方式的PLC串口
        /// </summary>
        public int? PressAccessPlcSerial
        {
            // Held as a number, while SerialPort holds its port as text.
            get { return _pressaccessplcserial; }
            set { _pressaccessplcserial = value; }
        }
        /// <summary>
        /// 精确度
        /// </summary>
        public decimal? PressPrecision
        {
            get { return _pressprecision; }
            set { _pressprecision = value; }
        }
        /// <summary>
        /// 初始破坏压力
        /// </summary>
        public int? InitialPressure
        {
            get { return _initialpressure; }
            set { _initialpressure = value; }
        }
        /// <summary>
        /// 容忍压力
        /// </summary>
        public int? FaultTolerantPressure
        {
            get { return _faulttolerantpressure; }
            set { _faulttolerantpressure = value; }
        }
        /// <summary>
        /// 接入设置
        /// </summary>
        public int? AccessMode
        {
            // Raw number for the connection mode; by Access_Mode's declaration order 0 is
            // COM_NON_PLC and 1 is COM_PLC, and null or any other number matches no member.
            get { return _accessmode; }
            set { _accessmode = value; }
        }
        /// <summary>
        /// 是否获取位移值
        /// </summary>
        public bool GetDisplacementData
        {
            // A plain bool, whereas the Get_DisplacementData enum numbers NO_GET_DPMT as 0 and
            // GET_DPMT as 1.
            get { return _getdisplacementdata; }
            set { _getdisplacementdata = value; }
        }
        /// <summary>
        /// 试验停止压力
        /// </summary>
        public int? StopPressure
        {
            // Stored as given; nothing compares it with PressMeasure or the yield limits.
            get { return _stoppressure; }
            set { _stoppressure = value; }
        }
        /// <summary>
        /// 缓慢加载采集频率
        /// </summary>
        public int? CollectionFrequency
        {
            // Collection_Frequency members equal their numbers, so a stored 60 or 100 casts
            // directly, while null or any other value has no named member.
            get { return _collectionfrequency; }
            set { _collectionfrequency = value; }
        }
        /// <summary>
        /// 操作人
        /// </summary>
        public String Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperationDate
        {
            get { return _operationdate; }
            set { _operationdate = value; }
        }
    }
}
