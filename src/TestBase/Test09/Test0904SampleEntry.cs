/*
 * Serializable sample header for an asphalt mixture rutting test. It holds identity, mixture,
 * asphalt grade, project position, place, a judgement flag and an oil-stone ratio, each a plain
 * get/set property that raises no change notification. A RefreshData callback can be supplied
 * through the second constructor and is excluded from serialization. IsNullEntry can be written
 * only inside the class, and both the constructor and SetNoNull set it to true.
 * OnDetailPropertyChanged wraps CheckNull in logging and rethrowing.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 路面材料 9-4 车辙试验 试样信息 实体类
    /// </summary>
    [Serializable]
    public class Test0904SampleEntry: BaseEntry
    {
        #region   委托
        [NonSerialized]
        public Test0904SampleEntryRefreshData RefreshData;
        #endregion

        #region  成员变量
        private string _testserialid;
        private string _samplecode;
        private string _sampledesc;
        private string _mixturename;
        private string _gradationtype;
        private string _asphtype;
        private string _asphgrade;
        private string _projpos;
        private string _smplplace;
        private decimal? _oilstoneorasph;
        /// <summary>
        /// The judgement flag defaults to false.
        /// </summary>
        private bool _indname = false;
        private bool isNullEntry;
        #endregion

        #region 构造
        public Test0904SampleEntry()
            : base()
        {
            // New entries start flagged as empty.
            IsNullEntry = true;
        }
        public Test0904SampleEntry(Test0904SampleEntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
        }
        #endregion

        #region property
        /// <summary>
        /// 当数据为空时为true
        /// 其余情况为false
        /// </summary>
        public bool IsNullEntry
        {
            get { return isNullEntry; }
            private set { isNullEntry = value; }
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// 样本编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        /// <summary>
        /// 样品描述
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        /// <summary>
        /// 混合料名称
        /// </summary>
        public string MixtureName
        {
            get { return _mixturename; }
            // Unlike Test0902SampleEntry, setting the mixture name or gradation type here raises
            // no event.
            set { _mixturename = value; }
        }
        /// <summary>
        /// 级配类型
        /// </summary>
        public string GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }
        /// <summary>
        /// 沥青种类 
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; }
        }
        /// <summary>
        /// 沥青标号
        /// </summary>
        public string AsphGrade
        {
            get { return _asphgrade; }
            set { _asphgrade = value; }
        }
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        /// <summary>
        /// 取样地点
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        /// <summary>
        /// 判断
        /// </summary>
        public bool IndName
        {
            get { return _indname; }
            set { _indname = value; }
        }
        /// <summary>
        /// 最佳油石比
        /// </summary>
        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            // Nullable, so null means no ratio has been entered.
            set { _oilstoneorasph = value; }
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 当详细界面的属性发生变化时调用此方法
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "SpecType")
                {
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                // Any exception is written to the error log with its message and stack trace and
                // then thrown again to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {
        }

        public void SetNoNull()
        {
            // Sets the flag to true, matching its state right after construction.
            IsNullEntry = true;
        }
        #endregion
    }
}
