/*
 * Holds one test record made of a serial ID and a growing list of detail rows. AddNewRow appends
 * an empty row, up to a fixed cap, and then asks the page to refresh through a delegate that is
 * not serialized.
 */
using System;
using System.Collections.Generic;
using Entry.TestBase.Test01;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 1-12-01:试验4-4 韧性实验实体类
    /// </summary>
    [Serializable]
    public class Test011201Entry:BaseEntry
    {
        #region 常量
        /// <summary>
        /// Cap on rows: once the list holds 9999 entries, AddNewRow does nothing.
        /// </summary>
        private const Int32 Detail_count = 9999;
        /// <summary>
        /// Excluded from serialization, so a deserialized copy has a null delegate and AddNewRow
        /// then adds rows without refreshing.
        /// </summary>
        [NonSerialized]
        public Test011201EntryRefreshData RefreshData;
        #endregion 

        #region 属性
        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private List<Test011201DetailEntry> detailEntry;

        public List<Test011201DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }        
        #endregion

        #region Entry行为
        public Test011201Entry()
        {
            // Created here so AddNewRow can read Count straight away; assigning null through the
            // setter later would make AddNewRow throw.
            DetailEntry = new List<Test011201DetailEntry>();
        }

        /// <summary>
        /// 带刷新Grid方法的构造函数
        /// </summary>
        /// <param name="refreshData">刷新页面方法</param>        
        public Test011201Entry(Test011201EntryRefreshData refreshData):this()
        {
            this.RefreshData = refreshData;
        }
        #endregion

        #region 行为逻辑

        #region 增加行

        /// <summary>
        /// 增加新行
        /// </summary>
        public void AddNewRow()
        {
            //如果当前Detail个数大于限制的个数 则不增加新的试料
            if (this.DetailEntry.Count >= Detail_count) { return; }
            //创建新的试料
            Test011201DetailEntry entry = new Test011201DetailEntry();
            this.DetailEntry.Add(entry);
            
            //调用刷新页面的方法
            if (this.RefreshData != null)
            {
                // Runs only when a row was actually added; the early return at the cap skips it.
                this.RefreshData();
            }
        }
        #endregion
        #endregion
    }
}
