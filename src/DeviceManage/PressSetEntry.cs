/*
 * Holds the settings of a pressure device as a serializable entity: device names, ranges, serial
 * port, step and cycle parameters, yield and platform limits, PLC mode and collection settings.
 * Most properties only store their value. PressName, PressMeasure, PressAccessPlcSerial, PlcMode,
 * GetDisplacementData, PressNameBottom and PressMeasureBottom also call the RefreshData delegate,
 * but only when the value actually changes. The delegate comes from the second constructor or from
 * assigning the public field. It runs only after the new value is stored, so a page refreshed from
 * it reads the updated settings.
 */
using System;

namespace Entry.DeviceManage
{
    /// <summary>
    /// 压力设置实体类
    /// </summary>
    [Serializable]
    public class PressSetEntry:BaseEntry
    {
        #region Entry行为
        /// <summary>
        /// Leaves every field at its default: strings and nullable numbers are null, PlcMode and
        /// GetDisplacementData are false, and RefreshData is null, so setters can change values
        /// without triggering any refresh.
        /// </summary>
        public PressSetEntry()
        { }

        /// <summary>
        /// 带Refresh功能的构造函数
        /// </summary>
        /// <param name="refreshData"></param>
        public PressSetEntry(EntryRefreshData refreshData)
            : this()
        {
            // Assigned after this() runs; nothing is set during construction, so no refresh fires
            // until a caller changes one of the notifying properties.
            this.RefreshData = refreshData;
        }
        #endregion
        /// <summary>
        /// 刷新页面委托
        /// </summary>
        public EntryRefreshData RefreshData;
        #region 属性
        /// <summary>
        /// 设备名称
        /// </summary>
        private String _pressname;
        /// <summary>
        /// Device name; one of the properties that refreshes the page on a real change.
        /// </summary>
        public String PressName
        {
            get { return _pressname; }
            set {
                // Old and new values are compared before the store so the flag records a real
                // change; string != compares contents, so assigning an equal string held in
                // another instance triggers no refresh.
                var flag = false;
                if (this._pressname != value)
                {
                    flag = true;
                }
                // Stored before the callback so RefreshData sees the new name.
                _pressname = value;
                if (flag)
                {
                    // The null check lets the entity be used without a page, as when it is created
                    // with the parameterless constructor.
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 压力量程
        /// </summary>
        private Nullable<Int32> _pressmeasure;
        /// <summary>
        /// Pressure range; nullable so it can be left unset.
        /// </summary>
        public Nullable<Int32> PressMeasure
        {
            get { return _pressmeasure; }
            set {
                var flag = false;
                // Lifted comparison on Nullable<Int32>: null to 5 or 5 to null counts as a change,
                // while null to null and 5 to 5 do not, so clearing an already empty range does
                // not refresh.
                if (this._pressmeasure != value)
                {
                    flag = true;
                }
                _pressmeasure = value;
                if (flag)
                {
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 串口
        /// </summary>
        private String _serialport;
        /// <summary>
        /// Unlike the name and range, changing the serial port does not call RefreshData.
        /// </summary>
        public String SerialPort
        {
            get { return _serialport; }
            set { _serialport = value; }
        }

        /// <summary>
        /// 设备初始显示
        /// </summary>
        private Nullable<Decimal> _initialvalue;
        /// <summary>
        /// Plain storage, like the step, cycle, peak and accuracy values below; none of them
        /// notify, so their changes are not pushed to the page through RefreshData.
        /// </summary>
        public Nullable<Decimal> InitialValue
        {
            get { return _initialvalue; }
            set { _initialvalue = value; }
        }

        /// <summary>
        /// 设定阶跃值
        /// </summary>
        private Nullable<Decimal> _setstepsize;
        public Nullable<Decimal> SetStepSize
        {
            get { return _setstepsize; }
            set { _setstepsize = value; }
        }

        /// <summary>
        /// 设定循环周期
        /// </summary>
        private Nullable<Decimal> _setcycle;
        public Nullable<Decimal> SetCycle
        {
            get { return _setcycle; }
            set { _setcycle = value; }
        }

        /// <summary>
        /// 控制阶跃值
        /// </summary>
        private Nullable<Decimal> _controlstepsize;
        public Nullable<Decimal> ControlStepSize
        {
            get { return _controlstepsize; }
            set { _controlstepsize = value; }
        }

        /// <summary>
        /// 比例峰值
        /// </summary>
        private Nullable<Decimal> _proportionpeak;
        public Nullable<Decimal> ProportionPeak
        {
            get { return _proportionpeak; }
            set { _proportionpeak = value; }
        }

        /// <summary>
        /// 控制循环周期
        /// </summary>
        private Nullable<Decimal> _controlcycle;
        public Nullable<Decimal> ControlCycle
        {
            get { return _controlcycle; }
            set { _controlcycle = value; }
        }

        /// <summary>
        /// 精度级别
        /// </summary>
        private Nullable<Decimal> _accuracy;
        public Nullable<Decimal> Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        /// <summary>
        /// 控制比例峰值
        /// </summary>
        private Nullable<Decimal> _controlpeak;
        public Nullable<Decimal> ControlPeak
        {
            get { return _controlpeak; }
            set { _controlpeak = value; }
        }

        /// <summary>
        /// 控制阶跃初始值
        /// </summary>
        private Nullable<Decimal> _controlinitial;
        public Nullable<Decimal> ControlInitial
        {
            get { return _controlinitial; }
            set { _controlinitial = value; }
        }

        /// <summary>
        /// 锯齿窗口宽度
        /// </summary>
        private Nullable<Int32> _sawtoothwindowwidth;
        /// <summary>
        /// The width and yield limits are integers while the step and peak values above are
        /// decimals; no relation such as lower below upper is enforced here.
        /// </summary>
        public Nullable<Int32> SawtoothWindowWidth
        {
            get { return _sawtoothwindowwidth; }
            set { _sawtoothwindowwidth = value; }
        }

        /// <summary>
        /// 屈服变小上限
        /// </summary>
        private Nullable<Int32> _yieldupperlimit;
        public Nullable<Int32> YieldUpperLimit
        {
            get { return _yieldupperlimit; }
            set { _yieldupperlimit = value; }
        }

        /// <summary>
        /// 屈服变小下限
        /// </summary>
        private Nullable<Int32> _yieldlowerlimit;
        public Nullable<Int32> YieldLowerLimit
        {
            get { return _yieldlowerlimit; }
            set { _yieldlowerlimit = value; }
        }

        /// <summary>
        /// 平台最大宽度
        /// </summary>
        private Nullable<Int32> _platformmaxwidth;
        public Nullable<Int32> PlatformMaxWidth
        {
            get { return _platformmaxwidth; }
            set { _platformmaxwidth = value; }
        }

        /// <summary>
        /// 平台最小宽度
        /// </summary>
        private Nullable<Int32> _platformminwidth;
        public Nullable<Int32> PlatformMinWidth
        {
            get { return _platformminwidth; }
            set { _platformminwidth = value; }
        }

        /// <summary>
        /// 压力访问Plc串口
        /// </summary>
        private Nullable<Int32> _pressaccessplcserial;
        /// <summary>
        /// PLC serial setting; like PressName it refreshes on a real change, with the same null
        /// handling as PressMeasure.
        /// </summary>
        public Nullable<Int32> PressAccessPlcSerial
        {
            get { return _pressaccessplcserial; }
            set {
                var flag = false;
                if (this._pressaccessplcserial != value)
                {
                    flag = true;
                }
                _pressaccessplcserial = value;
                if (flag)
                {
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 压力精度设置
        /// </summary>
        private Nullable<Decimal> _pressprecision;
        public Nullable<Decimal> PressPrecision
        {
            get { return _pressprecision; }
            set { _pressprecision = value; }
        }

        /// <summary>
        /// 初始压力
        /// </summary>
        private Nullable<Int32> _initialpressure;
        public Nullable<Int32> InitialPressure
        {
            get { return _initialpressure; }
            set { _initialpressure = value; }
        }

        /// <summary>
        /// 突变容错压力
        /// </summary>
        private Nullable<Int32> _faulttolerantpressure;
        public Nullable<Int32> FaultTolerantPressure
        {
            get { return _faulttolerantpressure; }
            set { _faulttolerantpressure = value; }
        }

        /// <summary>
        /// 接入模式
        /// </summary>
        private Nullable<Int32> _accessmode;
        public Nullable<Int32> AccessMode
        {
            get { return _accessmode; }
            set { _accessmode = value; }
        }

        /// <summary>
        /// PLC控制模式
        /// </summary>
        private Boolean _plcmode;
        /// <summary>
        /// Non-nullable bool, so the change test is a plain comparison and only a true/false flip
        /// refreshes.
        /// </summary>
        public Boolean PlcMode
        {
            get { return _plcmode; }
            set {
                var flag = false;
                if (this._plcmode != value)
                {
                    flag = true;
                }
                _plcmode = value;
                if (flag)
                {
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 获取位移量移动量
        /// </summary>
        private Boolean _getdisplacementdata=false;
        /// <summary>
        /// The explicit false equals the Boolean default; the first refresh from this property
        /// fires when it is first set to true.
        /// </summary>
        public Boolean GetDisplacementData
        {
            get { return _getdisplacementdata; }
            set {
                var flag = false;
                if (this._getdisplacementdata != value)
                {
                    flag = true;
                }
                _getdisplacementdata = value;
                if (flag)
                {
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 判断标准压力
        /// </summary>
        private Nullable<Int32> _stoppressure;
        /// <summary>
        /// Plain storage with no refresh.
        /// </summary>
        public Nullable<Int32> StopPressure
        {
            get { return _stoppressure; }
            set { _stoppressure = value; }
        }

        /// <summary>
        /// 数据采集频率
        /// </summary>
        private Nullable<Int32> _collectionfrequency;
        /// <summary>
        /// Plain storage with no refresh; no range is checked.
        /// </summary>
        public Nullable<Int32> CollectionFrequency
        {
            get { return _collectionfrequency; }
            set { _collectionfrequency = value; }
        }

        /// <summary>
        /// 设备名称(位移量振动)
        /// </summary>
        private String _pressnamebottom;
        /// <summary>
        /// Second device name, with the same refresh-on-change rule as PressName.
        /// </summary>
        public String PressNameBottom
        {
            get { return _pressnamebottom; }
            set {
                var flag = false;
                if (this._pressnamebottom != value)
                {
                    flag = true;
                }
                _pressnamebottom = value;
                if (flag)
                {
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 压力量程(位移量振动)
        /// </summary>
        private Nullable<Int32> _pressmeasurebottom;
        /// <summary>
        /// Range for the second device; a change from or to null refreshes, as for PressMeasure.
        /// </summary>
        public Nullable<Int32> PressMeasureBottom
        {
            get { return _pressmeasurebottom; }
            set {
                var flag = false;
                if (this._pressmeasurebottom != value)
                {
                    flag = true;
                }
                _pressmeasurebottom = value;
                if (flag)
                {
                    if (this.RefreshData != null)
                    {
                        this.RefreshData();
                    }
                }
            }
        }
        #endregion
    }
}
