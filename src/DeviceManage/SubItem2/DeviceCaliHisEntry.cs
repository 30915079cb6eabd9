/*
 * Holds one calibration record for a press: its name and range, a standard pressure beside the
 * instrument reading and voltage, a linear slope and intercept, and who recorded it and when.
 * Every property is a direct get and set over its backing field with no validation, so nulls and
 * any numbers are stored as given.
 */
using System;

namespace Entry.DeviceManage.SubItem2
{
    public class DeviceCaliHisEntry
    {
        #region Fields
        private int _code;
        private String _pressname;
        /// <summary>
        /// Nullable numbers start as null, so a value that was never entered stays distinct from
        /// zero.
        /// </summary>
        private int? _pressmeasure;
        private decimal? _standardpressure;
        private decimal? _systempressure;
        private decimal? _systemvoltage;
        private decimal? _linearslope;
        private decimal? _linearinclinedcut;
        private String _operator;
        /// <summary>
        /// Set at construction, so a record whose OperationDate is never assigned carries its
        /// creation time, not DateTime.MinValue.
        /// </summary>
        private DateTime _operationdate = DateTime.Now;
        #endregion Fields

        public DeviceCaliHisEntry() { }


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
        /// 标准值
        /// </summary>
        public decimal? StandardPressure
        {
            get { return _standardpressure; }
            set { _standardpressure = value; }
        }
        /// <summary>
        /// 仪器值
        /// </summary>
        public decimal? SystemPressure
        {
            get { return _systempressure; }
            set { _systempressure = value; }
        }
        /// <summary>
        /// 系统值
        /// </summary>
        public decimal? SystemVoltage
        {
            get { return _systemvoltage; }
            set { _systemvoltage = value; }
        }
        /// <summary>
        /// 线性斜率
        /// </summary>
        public decimal? LinearSlope
        {
            // Slope and intercept are stored as given; nothing here derives them from the pressure
            // and voltage values.
            get { return _linearslope; }
            set { _linearslope = value; }
        }
        /// <summary>
        /// 线性斜上截距
        /// </summary>
        public decimal? LinearInclinedCut
        {
            get { return _linearinclinedcut; }
            set { _linearinclinedcut = value; }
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
