/*
 * Two plain data holders carry automatically captured readings. AutoRutEntry holds temperature,
 * dynamic displacement and a capture time, and AutoMarshallEntry holds flow value and stability.
 * Both identify a reading by a main test serial string, a test code, an integer specimen serial
 * and a specimen code, and both carry two boolean flags that start false. Every property reads and
 * writes its own backing field with no validation, conversion or change notification, so the code
 * that fills an instance decides what each value means and when it is set.
 */
using System;
using Utlity;

namespace Entry.AutoCollection
{
    /// <summary>
    /// 承载流变仪自动采集数据载体实体类
    /// </summary>
    public class AutoRutEntry
    {
        private string _testserialid;
        /// <summary>
        /// 主试验流水号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _testcode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return _testcode; }
            set { _testcode = value; }
        }
        /// <summary>
        /// Typed int unlike the string TestSerialID, so an unset specimen serial reads as 0 rather
        /// than null.
        /// </summary>
        private int _specserialid;
        /// <summary>
        /// 试件流水号
        /// </summary>
        public int SpecSerialID
        {
            get { return _specserialid; }
            set { _specserialid = value; }
        }
        private string _speccode;
        /// <summary>
        /// 试件编号
        /// </summary>
        public string SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }
        /// <summary>
        /// Nullable, so a reading that has not been filled stays null instead of defaulting to 0.
        /// </summary>
        private decimal? _temperature;
        /// <summary>
        /// 温度
        /// </summary>
        public decimal? Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }
        private decimal? _displacement;
        /// <summary>
        /// 动态位移
        /// </summary>
        public decimal? Displacement
        {
            get { return _displacement; }
            set { _displacement = value; }
        }
        /// <summary>
        /// Held as a nullable int with no unit attached; nothing here converts it to or from a
        /// DateTime.
        /// </summary>
        private int? _collectionlocationtime;
        /// <summary>
        /// 数据采集时间
        /// </summary>
        public int? CollectionLocationTime
        {
            get { return _collectionlocationtime; }
            set { _collectionlocationtime = value; }
        }
        /// <summary>
        /// Starts false on every new instance; nothing in this class sets it to true, so the
        /// filling code must do so.
        /// </summary>
        private bool _datatype = false;
        /// <summary>
        /// 采集数据完成标志（按TRUE用in命令）
        /// </summary>
        public bool DataType
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
        private bool _completeid = false;
        /// <summary>
        /// 完成ID
        /// </summary>
        public bool CompleteID
        {
            get { return _completeid; }
            set { _completeid = value; }
        }
        /// <summary>
        /// State and StrState are separate fields; setting one does not update the other, so a
        /// caller that changes the enum must also write the text if both are read.
        /// </summary>
        private SpecState _state;

        public SpecState State
        {
            get { return _state; }
            set { _state = value; }
        }
        private string _strstate;

        public string StrState
        {
            get { return _strstate; }
            set { _strstate = value; }
        }

    }
    /// <summary>
    /// 承载马歇尔仪自动采集数据载体实体类
    /// </summary>
    public class AutoMarshallEntry
    {
        private string _testserialid;
        /// <summary>
        /// 主试验流水号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _testcode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return _testcode; }
            set { _testcode = value; }
        }
        /// <summary>
        /// Same int-versus-string split as in AutoRutEntry, so an unset specimen serial reads as 0.
        /// </summary>
        private int _specserialid;
        /// <summary>
        /// 试件流水号
        /// </summary>
        public int SpecSerialID
        {
            get { return _specserialid; }
            set { _specserialid = value; }
        }
        private string _speccode;
        /// <summary>
        /// 试件编号
        /// </summary>
        public string SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }
        /// <summary>
        /// Nullable like Stability, so a missing flow value is null rather than 0.
        /// </summary>
        private decimal? _flowvalue;
        /// <summary>
        /// 流值
        /// </summary>
        public decimal? FlowValue
        {
            get { return _flowvalue; }
            set { _flowvalue = value; }
        }
        private decimal? _stability;
        /// <summary>
        /// 稳定度
        /// </summary>
        public decimal? Stability
        {
            get { return _stability; }
            set { _stability = value; }
        }
        private bool _datatype = false;
        /// <summary>
        /// 采集数据完成标志（按TRUE用in命令）
        /// </summary>
        public bool DataType
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
        /// <summary>
        /// Initialised from the local clock when the instance is constructed, not when the reading
        /// is taken, so code that creates the entry ahead of the measurement must assign RecordTime
        /// itself.
        /// </summary>
        private DateTime _recordtime = DateTime.Now;
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime RecordTime
        {
            get { return _recordtime; }
            set { _recordtime = value; }
        }
        private bool _completeid = false;
        /// <summary>
        /// 完成ID
        /// </summary>
        public bool CompleteID
        {
            get { return _completeid; }
            set { _completeid = value; }
        }
    }
}
