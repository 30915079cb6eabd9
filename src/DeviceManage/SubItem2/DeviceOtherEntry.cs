/*
 * Declares the device-type codes for other test equipment, numbered 0 to 8. Every member carries
 * an EnumName label, and all but PeneAndSoft and Custem also carry a Description. Alongside them
 * is a holder for a list of device detail rows. EnumNameAttribute carries the label as a plain
 * string in EnumDesc. DeviceCaliEntry stores one pressure-sensor calibration record: sensor
 * number, count of readings, standard and system pressure, the voltage for that pressure, and a
 * linear slope and intercept. Each class here only stores values; none computes or validates them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Entry.DeviceManage.SubItem2
{
    /// <summary>
    /// 设备：其他设备 明细 实体类
    /// </summary>
    [Serializable]
    public class DeviceOtherEntry : BaseEntry
    {
        #region  设备类型

        ///<summary>
        ///设备类型代码
        ///</summary>
        public enum DevTypeCode : int
        {
            ///<summary>
            ///针入度试验仪
            ///</summary>
            [Description("针入度试验仪"),
            EnumName(EnumDesc="针入度采集")]
            Pene = 0,
            ///<summary>
            ///软化点试验仪
            ///</summary>
            [Description("软化点试验仪"),
            EnumName(EnumDesc = "软化点采集")]
            Soft = 1,
            ///<summary>
            ///针入度和软化点采集
            ///</summary>
            [EnumName(EnumDesc = "针入度和软化点采集")]
            PeneAndSoft = 2,
            ///<summary>
            ///马歇尔稳定度试验仪
            ///</summary>
            [Description("马歇尔稳定度试验仪"),
            EnumName(EnumDesc = "自动采集")]
            Marshall = 3,
            ///<summary>
            ///燃烧炉
            ///</summary>
            [EnumName(EnumDesc = "自动采集")]
            [Description("燃烧炉")]
            Burner = 4,
            ///<summary>
            ///车辙仪
            ///</summary>
            [Description("车辙仪"),
            EnumName(EnumDesc = "自动采集")]
            Rutting = 5,
            ///<summary>
            ///温湿度监控仪
            ///</summary>
            [EnumName(EnumDesc = "自动采集")]
            [Description("温湿度监控仪")]
            THMonitor = 6,
            ///<summary>
            ///万能压力机
            ///</summary>
            [EnumName(EnumDesc = "自动采集")]
            [Description("万能压力机")]
            Press = 7,
            ///<summary>
            ///自定义
            ///</summary>
            [EnumName(EnumDesc = "人工采集")]
            Custem = 8,

        }
        #endregion


        #region 构造
        /// <summary>
        /// DataList is left null, so it must be assigned before its contents are read.
        /// </summary>
        public DeviceOtherEntry()
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 相关引用
        /// </summary>
        private List<DeviceOtherDetailEntry> _list;
        /// <summary>
        /// The setter replaces the list reference; it does not merge rows into an existing list.
        /// </summary>
        public List<DeviceOtherDetailEntry> DataList { get { return _list; } set { _list = value; } }
        #endregion
    }

    /// <summary>
    /// 枚举属性
    /// </summary>
    public class EnumNameAttribute : Attribute
    {
        private string _desc;

        /// <summary>
        /// Several DevTypeCode members carry the same EnumDesc text, so the text groups members
        /// rather than naming one. Reading it means fetching the attribute from the enum member
        /// through reflection, which this class does not do itself.
        /// </summary>
        public string EnumDesc
        {
            get { return _desc; }
            set { _desc = value; }
        }
    }


    /// <summary>
    /// 校准方式的实体类
    /// </summary>
    [Serializable]
    public class DeviceCaliEntry : BaseEntry
    {
        /// <summary>
        /// 压力传感器编号
        /// </summary>
        private string _pressname;
        /// <summary>
        /// 采集次数
        /// </summary>
        private Nullable<int> _pressmeasure=null;
        /// <summary>
        /// 标准压力
        /// </summary>
        private Nullable<decimal> _standardpressure;
        /// <summary>
        /// 系统压力
        /// </summary>
        private Nullable<decimal> _systempressure = null;
        /// <summary>
        /// 压力数据的电压
        /// </summary>
        private Nullable<decimal> _systemvoltage = null;
        /// <summary>
        /// 压力数据线性斜率
        /// </summary>
        private Nullable<decimal> _linearslope = null;
        /// <summary>
        /// 压力数据线性截距
        /// </summary>
        private Nullable<decimal> _linearinclinedcut = null;

        /// <summary>
        /// All seven fields start null; nothing here fills them in or checks them.
        /// </summary>
        public DeviceCaliEntry() { }

        /// <summary>
        /// 压力传感器编号
        /// </summary>
        public string PressName
        {
            get { return _pressname; }
            set { _pressname = value; }
        }

        /// <summary>
        /// 采集次数
        /// </summary>
        public Nullable<int> PressMeasure
        {
            // A count of readings, kept exactly as given; null means unset, and no range is
            // enforced.
            get { return _pressmeasure; }
            set { _pressmeasure = value; }
        }

        /// <summary>
        /// 标准压力
        /// </summary>
        public Nullable<decimal> StandardPressure
        {
            get { return _standardpressure; }
            set { _standardpressure = value; }
        }

        /// <summary>
        /// 系统压力
        /// </summary>
        public Nullable<decimal> SystemPressure
        {
            // SystemPressure and SystemVoltage are stored independently of StandardPressure; this
            // class neither compares nor converts them.
            get { return _systempressure; }
            set { _systempressure = value; }
        }

        /// <summary>
        /// 压力数据的电压
        /// </summary>
        public Nullable<decimal> SystemVoltage
        {
            get { return _systemvoltage; }
            set { _systemvoltage = value; }
        }

        /// <summary>
        /// 压力数据线性斜率
        /// </summary>
        public Nullable<decimal> LinearSlope
        {
            // The slope and the intercept are set and read as plain values; no line fit or
            // pressure conversion takes place in this class.
            get { return _linearslope; }
            set { _linearslope = value; }
        }

        /// <summary>
        /// 压力数据线性截距
        /// </summary>
        public Nullable<decimal> LinearInclinedCut
        {
            get { return _linearinclinedcut; }
            set { _linearinclinedcut = value; }
        }
    }
}
