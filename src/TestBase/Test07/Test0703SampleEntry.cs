/*
 * Holds the sample and sampling record for one mix-design test of inorganic-binder-stabilized
 * material as a serializable BaseEntry. Each descriptive value lives in one private field that two
 * public properties expose: a plain one and a P-prefixed one in the list-binding region. A write
 * through either property is therefore read back by both. A shared static list supplies six
 * binder-type choices and is built on first access. An optional refresh callback object is kept
 * out of serialization, and IsNullEntry is set true at construction and by SetNoNull; only this
 * class can write it.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 无机结合料稳定材料室内配合比设计-试样及抽样信息
    /// </summary>
    [Serializable]
    public class Test0703SampleEntry : BaseEntry
    {
        /// <summary>
        /// NonSerialized keeps the callback out of binary serialization, so a deserialized entry
        /// has RefreshData null until it is assigned again.
        /// </summary>
        [NonSerialized]
        public Test0703SampleEntryRefreshData RefreshData;

        /// <summary>
        /// The parameterless constructor sets IsNullEntry to true, and the other constructor chains
        /// here first, so every instance starts in that state.
        /// </summary>
        public Test0703SampleEntry()
        {
            IsNullEntry = true;
        }

        /// <summary>
        /// The parameterless constructor runs before the callback is stored, so IsNullEntry is
        /// already true when RefreshData is set.
        /// </summary>
        public Test0703SampleEntry(Test0703SampleEntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }


        /// <summary>
        /// Backing flag for IsNullEntry; its setter is private, so outside code can only set it, to
        /// true, through SetNoNull.
        /// </summary>
        private bool blo;
        /// <summary>
        /// 为true的话不为null
        /// </summary>
        public bool IsNullEntry
        {
            get { return blo; }
            private set { blo = value; }
        }

        /// <summary>
        /// 结合料种类
        /// </summary>
        private static List<string> inorgBinderTypeList;
        /// <summary>
        /// Built on the first get and then cached in the static field, so every instance and caller
        /// receives the same list object with the six binder types in this order. Adding to or
        /// removing from the returned list changes it for all later readers. This list is a
        /// separate object from the one of the same name on Test0705SampleEntry.
        /// </summary>
        public static List<string> InorgBinderTypeList
        {
            get
            {
                if (inorgBinderTypeList == null)
                {
                    inorgBinderTypeList = new List<string>();
                    inorgBinderTypeList.Add("水泥稳定土");
                    inorgBinderTypeList.Add("石灰稳定土");
                    inorgBinderTypeList.Add("石灰工业废渣稳定土");
                    inorgBinderTypeList.Add("级配碎石");
                    inorgBinderTypeList.Add("级配砾石");
                    inorgBinderTypeList.Add("填隙碎石");
                }
                return inorgBinderTypeList;
            }
        }

        /// <summary>
        /// Like the other string fields, the test serial starts null and accepts any value without
        /// checks.
        /// </summary>
        private string _testserialid;

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private string _samplecode;

        /// <summary>
        /// 样品编号，个数，幅数，车次，仓位，批次，锅次，组次
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        private string _sampledesc;

        /// <summary>
        /// 样品外观特征描述
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }

        /// <summary>
        /// Nullable so an unentered total quantity stays null rather than becoming zero.
        /// </summary>
        private decimal? _reprquantity;

        /// <summary>
        /// 抽样总数量
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }

        private string _unit;

        /// <summary>
        /// 抽样总数量单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        private string _smplplace;

        /// <summary>
        /// 抽样部位
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }

        private string _projpos;

        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        private string _inorgbindertype;

        /// <summary>
        /// 无机结合料种类
        /// </summary>
        public string InorgBinderType
        {
            get { return _inorgbindertype; }
            set { _inorgbindertype = value; }
        }

        private string _cementlimegrade;

        /// <summary>
        /// 强度等级
        /// </summary>
        public string CementLimeGrade
        {
            get { return _cementlimegrade; }
            set { _cementlimegrade = value; }
        }

        private decimal? _designusage;

        /// <summary>
        /// 设计配比
        /// </summary>
        public decimal? DesignUsage
        {
            get { return _designusage; }
            set { _designusage = value; }
        }


        #region 列表绑定字段
        /// <summary>
        /// 样品编号，个数，幅数，车次，仓位，批次，锅次，组次
        /// </summary>
        public string PSampleCode
        {
            // Reads and writes _samplecode, the same field as SampleCode. Every other P-prefixed
            // property below pairs with its plain counterpart the same way, and none of their
            // setters does anything beyond the assignment.
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        /// <summary>
        /// 样品外观特征描述
        /// </summary>
        public string PSampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
            }
        }

        /// <summary>
        /// 抽样总数量
        /// </summary>
        public decimal? PReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
            }
        }

        /// <summary>
        /// 抽样总数量单位
        /// </summary>
        public string PUnit
        {
            get { return _unit; }
            set
            {
                _unit = value;
            }
        }


        /// <summary>
        /// 抽样部位
        /// </summary>
        public string PSmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
            }
        }


        /// <summary>
        /// 工程部位
        /// </summary>
        public string PProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
            }
        }


        /// <summary>
        /// 无机结合料种类
        /// </summary>
        public string PInorgBinderType
        {
            get { return _inorgbindertype; }
            set
            {
                _inorgbindertype = value;
            }
        }


        /// <summary>
        /// 强度等级
        /// </summary>
        public string PCementLimeGrade
        {
            get { return _cementlimegrade; }
            set
            {
                _cementlimegrade = value;
            }
        }


        /// <summary>
        /// 设计配比
        /// </summary>
        public decimal? PDesignUsage
        {
            get { return _designusage; }
            set
            {
                _designusage = value;
            }
        }


        #endregion



        /// <summary>
        /// 修改详细数据是引起左侧显示项的次要变化
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // The name test has no effect on the path taken: CheckNull is called for any property
            // name. Any exception is logged with its message and stack trace through the log
            // manager and then thrown again, so the caller still sees the failure.
            try
            {
                if (propertyName == "SpecType")
                {

                }
                CheckNull();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 监测entry中是否含有数据,为即时监测
        /// </summary>
        private void CheckNull()
        {
        }

        /// <summary>
        /// 设置为null
        /// </summary>
        public void SetNoNull()
        {
            // Puts the flag back to true, the same value both constructors give it.
            IsNullEntry = true;
        }
    }
}
