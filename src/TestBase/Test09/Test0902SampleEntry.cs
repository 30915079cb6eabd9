/*
 * Serializable sample header for an asphalt mixture Marshall stability test, holding identity,
 * mixture, asphalt and placement fields behind get/set properties. Setting MixtureName or
 * GradationType runs OnDetailPropertyChanged. When SetTModel has subscribers, that method packs
 * the current values of both into a Test090601MixtureNameAndGradationType, raises the event and
 * then calls CheckNull. The other setters store silently. RefreshData and SetTModel are excluded
 * from serialization, so a restored copy has neither callback attached. IsNullEntry has a private
 * setter, and both the constructor and SetNoNull set it to true.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 路面材料 9-2 沥青混合料马歇尔稳定度试验 试验样本信息 实体类
    /// </summary>
    [Serializable]
    public class Test0902SampleEntry: BaseEntry
    {
        #region   委托
        /// <summary>
        /// Holds the refresh callback passed to the second constructor; NonSerialized keeps it out
        /// of the serialized entry.
        /// </summary>
        [NonSerialized]
        public Test0902SampleEntryRefreshData RefreshData;
        
        [field: NonSerialized]
        public event Test0902SampleEntrySetTModel SetTModel;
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
        private bool _indname = false;
        private bool isNullEntry;
        #endregion

        #region 构造
        public Test0902SampleEntry()
            : base()
        {
            // Every new instance starts flagged as empty.
            IsNullEntry = true;
        }
        /// <summary>
        /// Chains to the default constructor first, so IsNullEntry is already true when the
        /// callback is stored.
        /// </summary>
        public Test0902SampleEntry(Test0902SampleEntryRefreshData refreshData)
            :this()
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
            set 
            { 
                _mixturename = value;
                // The notification runs after the field is stored, so the event payload built from
                // this.MixtureName carries the new value.
                OnDetailPropertyChanged("MixtureName");
            }
        }
        /// <summary>
        /// 级配类型
        /// </summary>
        public string GradationType
        {
            get { return _gradationtype; }
            set 
            { 
                _gradationtype = value;
                OnDetailPropertyChanged("GradationType");
            }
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
                if (propertyName == "MixtureName" || propertyName == "GradationType")
                {
                    if (SetTModel != null)
                    {
                        // Both values are sent together even when only one changed. If
                        // GradationType is still null when MixtureName is set, the payload carries
                        // a null GradationType.
                        Test090601MixtureNameAndGradationType oTest090601MixtureNameAndGradationType = new Test090601MixtureNameAndGradationType()
                        {
                            MixtureName = this.MixtureName,
                            GradationType = this.GradationType
                        };
                        SetTModel(oTest090601MixtureNameAndGradationType);
                    }
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                // A failure in a handler is logged with its message and stack trace and then
                // thrown again. The setter that triggered it therefore also fails, after its field
                // has already been assigned.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {
        }

        /// <summary>
        /// Sets IsNullEntry to true, the same value the constructor gives it.
        /// </summary>
        public void  SetNoNull()
        {
            IsNullEntry = true;
        }
        #endregion
    }
}
