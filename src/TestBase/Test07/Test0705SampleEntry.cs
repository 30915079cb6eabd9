/*
 * Carries the sample and sampling record for another test of the same material family, following
 * the pattern of Test0703SampleEntry. Private fields sit behind plain get/set properties, a
 * refresh callback object is excluded from serialization, and IsNullEntry is true after
 * construction and after SetNoNull. Two static choice lists, six binder types and three molding
 * methods, are each built on first read and shared by all instances. Unlike Test0703SampleEntry,
 * it has no P-prefixed binding properties and no CementLimeGrade or DesignUsage fields.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 无机结合料稳定材料室内配合比设计-试样及抽样信息
    /// </summary>
    [Serializable]
    public class Test0705SampleEntry : BaseEntry
    {
        /// <summary>
        /// Excluded from serialization, so the callback is null after deserialization until it is
        /// reassigned.
        /// </summary>
        [NonSerialized]
        public Test0705SampleEntryRefreshData RefreshData;

        public Test0705SampleEntry()
        {
            IsNullEntry = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so IsNullEntry is true before the callback is
        /// stored.
        /// </summary>
        public Test0705SampleEntry(Test0705SampleEntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }


        /// <summary>
        /// Only this class writes the flag; SetNoNull is the public way to set it to true again.
        /// </summary>
        private bool bln;
        /// <summary>
        /// 为true的话不为null
        /// </summary>
        public bool IsNullEntry
        {
            get { return bln; }
            private set { bln = value; }
        }

        /// <summary>
        /// 结合料种类
        /// </summary>
        private static List<string> inorgBinderTypeList;
        /// <summary>
        /// Created lazily and cached in a static field of this class. It is a distinct list object
        /// from Test0703SampleEntry.InorgBinderTypeList, even though the entries match.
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
        /// 成型方法
        /// </summary>
        private static List<string> moldMethodList;
        /// <summary>
        /// Same lazy pattern: the first read creates the list with three molding methods, and later
        /// reads return that same instance, so an edit by one caller is seen by all.
        /// </summary>
        public static List<string> MoldMethodList
        {
            get
            {
                if (moldMethodList == null)
                {
                    moldMethodList = new List<string>();
                    moldMethodList.Add("静力压实法");
                    moldMethodList.Add("击实法");
                    moldMethodList.Add("振动压实法");
                }
                return moldMethodList;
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

        private string _smplplace;

        /// <summary>
        /// 抽样部位
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }

     /// <summary>
	/// 修改详细数据是引起左侧显示项的次要变化
	/// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // CheckNull is called whatever the property name. A failure is logged with its message
            // and stack trace and then rethrown to the caller.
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
            // Gives IsNullEntry the same value that both constructors set.
            IsNullEntry = true;
        }
    }
}
