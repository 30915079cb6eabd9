/*
 * Data holders for automatic collection of softening-point and penetration tests.
 * AutoSoftDetailEntry and SpecInfoEntry are plain get/set holders with no logic. AutoPeneEntry
 * builds three numbered detail rows as soon as it is constructed and exposes them through
 * DataList. Its only behaviour is on T: changing T invokes the RefreshData callback supplied by
 * the caller, so a listener can react when that value changes.
 */
using System;
using System.Collections.Generic;

namespace Entry.AutoCollection
{
    #region 软化点模块
    /// <summary>
    /// 软化点详细实体
    /// </summary>
    public class AutoSoftDetailEntry
    {

        #region Model
        private string _testSerialID;
        private string _testCode;
        private int _specSerialID;
        private string _specCode;
        private string _deviceTypeName;
        /// <summary>
        /// The nullable measurement fields (serial, point, time) default to null, so an unfilled
        /// row can be told apart from a zero reading.
        /// </summary>
        private int? _softeningSerial;
        private decimal? _softeningPoint;
        private int? _testTime;
        private string _delReason;
        private bool _dataType;
        private bool _delID;
        private DateTime? _delData;
        private bool _completeID;
        /// <summary>
        /// 试验任务ID
        /// </summary>
        public string TestSerialID
        {
            set { _testSerialID = value; }
            get { return _testSerialID; }
        }
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            set { _testCode = value; }
            get { return _testCode; }
        }
        /// <summary>
        /// 规格ID
        /// </summary>
        public int SpecSerialID
        {
            set { _specSerialID = value; }
            get { return _specSerialID; }
        }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string SpecCode
        {
            set { _specCode = value; }
            get { return _specCode; }
        }
        /// <summary>
        /// 设备型号
        /// </summary>
        public string DeviceTypeName
        {
            set { _deviceTypeName = value; }
            get { return _deviceTypeName; }
        }
        /// <summary>
        /// 软化点序号
        /// </summary>
        public int? SofteningSerial
        {
            set { _softeningSerial = value; }
            get { return _softeningSerial; }
        }
        /// <summary>
        /// 软化点
        /// </summary>
        public decimal? SofteningPoint
        {
            set { _softeningPoint = value; }
            get { return _softeningPoint; }
        }
        /// <summary>
        /// 试验时间
        /// </summary>
        public int? TestTime
        {
            set { _testTime = value; }
            get { return _testTime; }
        }
        /// <summary>
        /// 设备采集数据
        /// </summary>
        public bool DataType
        {
            set { _dataType = value; }
            get { return _dataType; }
        }
        public bool DelID
        {
            set { _delID = value; }
            get { return _delID; }
        }

        /// <summary>
        /// 删除原因
        /// </summary>
        public string DelReason
        {
            set { _delReason = value; }
            get { return _delReason; }
        }
        public DateTime? DelData
        {
            set { _delData = value; }
            get { return _delData; }
        }

        /// <summary>
        /// 完成标志
        /// </summary>
        public bool CompleteID
        {
            set { _completeID = value; }
            get { return _completeID; }
        }
        
        #endregion Model
    }

    /// <summary>
    /// 规格实体
    /// </summary>
    public class SpecInfoEntry
    {
        private string _specCode;
        /// <summary>
        /// 规格名称
        /// </summary>
        public string SpecCode
        {
            set { _specCode = value; }
            get { return _specCode; }
        }
        private decimal? _specT;
        /// <summary>
        /// 标准温度
        /// </summary>
        public decimal? SpecT
        {
            set { _specT = value; }
            get { return _specT; }
        }
    }
    #endregion 软化点模块

    #region 针入度模块
    /// <summary>
    /// 针入度模块实体信息
    /// </summary>
    public class AutoPeneEntry
    {
        /// <summary>
        /// Invoked by the T setter. Null is allowed and simply means no notification is sent.
        /// </summary>
        public SpecInfoEntryRefreshData RefreshData;

        /// <summary>
        /// Runs InitDetail immediately, so DataList is never null after construction unless it is
        /// later replaced through its setter.
        /// </summary>
        public AutoPeneEntry()
            : base()
        {
            this.InitDetail();
        }

        /// <summary>
        /// this() runs first, so the three detail rows already exist when the callback is stored,
        /// and construction itself never triggers RefreshData.
        /// </summary>
        public AutoPeneEntry(SpecInfoEntryRefreshData refreshData):this()
        {
            this.RefreshData = refreshData;
        }


        #region 初始化

        /// <summary>
        /// Creates rows with PeneSerial 1, 2 and 3 and copies the parent's TestSerialID,
        /// SpecSerialID and SpecCode into each. Because this runs inside the constructor, those
        /// values are still null, 0 and null at that moment. Later assignments to the parent are
        /// not pushed into the rows.
        /// </summary>
        private void InitDetail()
        {
            AutoPeneDetailEntry entry = null;
            List<AutoPeneDetailEntry> list = new List<AutoPeneDetailEntry>();
            for (int i = 1; i <= 3; i++)  //足够了
            {
                entry = new AutoPeneDetailEntry();
                entry.TestSerialID = this.TestSerialID;
                entry.SpecSerialID = this.SpecSerialID;
                entry.SpecCode = this.SpecCode;
                entry.PeneSerial = i;
                list.Add(entry);
            }
            // Replaces the whole list rather than appending to it.
            this.DataList = list;
        }

        #endregion 初始化

        #region 属性

        private string _testSerialID;
        /// <summary>
        /// 试验任务ID
        /// </summary>
        public string TestSerialID
        {
            set { _testSerialID = value; }
            get { return _testSerialID; }
        }

        private int _specSerialID;
        /// <summary>
        /// 规格ID
        /// </summary>
        public int SpecSerialID
        {
            set { _specSerialID = value; }
            get { return _specSerialID; }
        }

        private string _specCode;
        /// <summary>
        /// 规格编码
        /// </summary>
        public string SpecCode
        {
            set { _specCode = value; }
            get { return _specCode; }
        }

        private decimal? _t;
        /// <summary>
        /// 标准温度
        /// </summary>
        public decimal? T
        {
            // Notifies only on an actual change, using nullable decimal equality. Setting null
            // over null, or 25.0 over 25, does not fire; null to 25, or 25 to 30, does. The field
            // is written before the callback, so the handler reads the new value.
            set
            {
                var isChanged = false;
                if (_t != value)
                {
                    isChanged = true;
                }
                _t = value;
                if (isChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
            get { return _t; }
        }
        #endregion 属性

        #region DataList
        /// <summary>
        /// 当前下属集合
        /// </summary>
        private List<AutoPeneDetailEntry> _list;
        /// <summary>
        /// 当前下属集合
        /// </summary>
        public List<AutoPeneDetailEntry> DataList
        {
            // Stores the list as given. Its rows are not renumbered or stamped with the parent's
            // IDs.
            set { _list = value; }
            get { return _list; }
        }
        #endregion DataList
    }
    #endregion 针入度模块
}
