/*
 * Holds the sample header for an ultrasonic crack-depth test on concrete members: serial ID,
 * sample code and description, project position, structure type, road grade and design crack
 * depth. Each value is stored in one private field that two properties reach: a plain one and a
 * P-prefixed one used for UI assignment. Only PDesignDepth does more than store, passing the new
 * depth to any handler subscribed to SetDesignDepth. The two delegates and the event are left out
 * of serialization, so a deserialized copy has none of them attached. IsNullEntry has a private
 * setter and is changed only inside this class.
 */
using System;
using Entry;
using Utlity;
using Entry.TestBase.Test07;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 超声（声波）法测定混凝土构件裂缝深度实体类（样品）
    /// </summary>
    [Serializable]
    public class Test1402SampleEntry:BaseEntry
    {

        /// <summary>
        /// 刷新数据的委托
        /// </summary>
        [NonSerialized]
        public Test1402SampleEntryRefreshData RefreshData;
        /// <summary>
        /// 平均裂缝政策深度值的委托
        /// </summary>
        [NonSerialized]
        public Test1402SampleEntryShowAvgMessage ShowAvgMessage;

        /// <summary>
        /// 设计裂缝深度值设置的委托
        /// </summary>
        [field: NonSerialized]
        public event TestSetDec SetDesignDepth;

        /// <summary>
        /// Every constructor passes through here, so each new entry starts with IsNullEntry set to
        /// true.
        /// </summary>
        public Test1402SampleEntry()
        {
            IsNullEntry = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so IsNullEntry is set before the refresh
        /// delegate is stored.
        /// </summary>
        public Test1402SampleEntry(Test1402SampleEntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        /// <summary>
        /// 判断是否是空实体
        /// </summary>
        private bool isNullEntry;
        /// <summary>
        /// 判断是否是空实体
        /// </summary>
        public bool IsNullEntry
        {
            get
            {
                return isNullEntry;
            }
            // Private setter: other code can read the flag but cannot change it.
            private set
            {
                isNullEntry = value;
            }
        }

        #region 样品属性

        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }
        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;
        public string SampleCode
        {
            get
            {
                return _samplecode;
            }
            set
            {
                _samplecode = value;
            }
        }
        /// <summary>
        /// 样品描述
        /// </summary>
        private string _sampledesc;
        public string SampleDesc
        {
            get
            {
                return _sampledesc;
            }
            set
            {
                _sampledesc = value;
            }
        }
        /// <summary>
        /// 工程部位
        /// </summary>
        private string _projpos;
        public string ProjPos
        {
            get
            {
                return _projpos;
            }
            set
            {
                _projpos = value;
            }
        }
        /// <summary>
        /// 结构类型
        /// </summary>
        private string _structtype;
        public string StructType
        {
            get
            {
                return _structtype;
            }
            set
            {
                _structtype = value;
            }
        }
        /// <summary>
        /// 公路等级
        /// </summary>
        private string _roadgrade;
        public string RoadGrade
        {
            get
            {
                return _roadgrade;
            }
            set
            {
                _roadgrade = value;
            }
        }
        /// <summary>
        /// 设计裂缝深度
        /// </summary>
        private decimal? _designdepth = null;
        /// <summary>
        /// The plain setter does not raise SetDesignDepth, so loading a stored depth through
        /// DesignDepth notifies no one.
        /// </summary>
        public decimal? DesignDepth
        {
            get
            {
                return _designdepth;
            }
            set
            {
                _designdepth = value;
            }
        }
        #endregion

        #region UI赋值用的属性

        /// <summary>
        /// 样品属性赋值用于刷新UI
        /// </summary>
        public string PSampleCode
        {
            // These UI-facing accessors share their fields with the sample properties above, so a
            // value written through either form is read back through both.
            get
            {
                return _samplecode;
            }
            set
            {
                _samplecode = value;
            }
        }

        /// <summary>
        /// 样品描述赋值用于刷新UI
        /// </summary>
        public string PSampleDesc
        {
            get
            {
                return _sampledesc;
            }
            set
            {
                _sampledesc = value;
            }
        }
        /// <summary>
        /// 工程部位赋值用于刷新UI
        /// </summary>
        public string PProjPos
        {
            get
            {
                return _projpos;
            }
            set
            {
                _projpos = value;
            }
        }
        /// <summary>
        /// 结构类型赋值用于刷新UI
        /// </summary>
        public string PStructType
        {
            get
            {
                return _structtype;
            }
            set
            {
                _structtype = value;
            }
        }
        /// <summary>
        /// 公路等级赋值用于刷新UI
        /// </summary>
        public string PRoadGrade
        {
            get
            {
                return _roadgrade;
            }
            set
            {
                _roadgrade = value;
            }
        }
        /// <summary>
        /// 设计裂缝深度赋值用于刷新UI
        /// </summary>
        public decimal? PDesignDepth
        {
            get
            {
                return _designdepth;
            }
            set
            {
                _designdepth = value;

                //传值给父窗体
                if (SetDesignDepth != null)
                {
                    // The event fires only when a handler is attached, and after the field has
                    // been updated, so a handler that reads DesignDepth gets the same value; null
                    // is passed on as null.
                    this.SetDesignDepth(value);
                }
            }
        }

        #endregion

        /// <summary>
        /// 当属性改变时
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Any exception is written to the error log with its message and stack trace and then
            // thrown again, so the caller still sees the failure.
            try
            {
                CheckNull();
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }

        /// <summary>
        /// 检查是否是空的实体
        /// </summary>
        private void CheckNull()
        {
        }
        /// <summary>
        /// 设为可用实体类  重载用于主表的设为可用
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }
}
