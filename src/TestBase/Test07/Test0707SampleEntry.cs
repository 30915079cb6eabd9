/*
 * Holds basic sample information for a test on inorganic-binder-stabilized material as a
 * serializable BaseEntry. Every value is a private field behind a plain property whose accessors
 * only read or assign. The constructors set nothing except the optional refresh callback. A static
 * two-item binder list is created on first read and shared by all instances.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 无机结合料稳定材料击实蕊样方法 样品基本信息
    /// </summary>
    [Serializable]
    public class Test0707SampleEntry : BaseEntry
    {
        /// <summary>
        /// Excluded from serialization, so it must be reassigned after an entry is deserialized.
        /// </summary>
        [NonSerialized]
        public Test0707SampleEntryRefreshData RefreshData;

        /// <summary>
        /// Leaves every field at its default, so strings and nullable decimals start null. Unlike
        /// the 0703 and 0705 entries, this class has no IsNullEntry flag to initialize.
        /// </summary>
        public Test0707SampleEntry()
        {
        }

        /// <summary>
        /// Chains to the empty constructor, so the only state set is the callback.
        /// </summary>
        public Test0707SampleEntry(Test0707SampleEntryRefreshData refreshData):this()
        {
            this.RefreshData = refreshData;
        }

        private static List<string> binderTypeList;
        /// <summary>
        /// Creates the list on the first get and keeps it in the static field. All callers share
        /// that one instance and can change it for each other.
        /// </summary>
        public static List<string> BinderTypeList
        {
            get {
                if (binderTypeList==null)
                {
                    binderTypeList = new List<string>();
                    binderTypeList.Add("水泥");
                    binderTypeList.Add("石灰");
                }
                return binderTypeList;
            }
        }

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

        private string _sampleorigin;

        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; }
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

        private string _bindername;

        /// <summary>
        /// 结合料名称
        /// </summary>
        public string BinderName
        {
            get { return _bindername; }
            set { _bindername = value; }
        }

        /// <summary>
        /// Nullable so an unentered dosage stays null rather than becoming zero.
        /// </summary>
        private decimal? _ddosage;

        /// <summary>
        /// 原材料用量
        /// </summary>
        public decimal? DDosage
        {
            get { return _ddosage; }
            set { _ddosage = value; }
        }
    }
}
