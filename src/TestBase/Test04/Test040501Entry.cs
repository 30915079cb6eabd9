/*
 * A header record that holds a list of detail rows and grows that list one numbered row at a time.
 * The caller can pass a callback to the constructor, and it runs after each row is added.
 */
using System;
using System.Collections.Generic;


namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 砖检测台账
    /// </summary>
    [Serializable]
    public class Test040501Entry:BaseEntry
    {
        #region 属性
        /// <summary>
        /// 检测记录序列
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }
        /// <summary>
        /// 明细
        /// </summary>
        private List<Test040501DetailEntry> detailEntry;
        public List<Test040501DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #endregion

        public Test040501Entry()
        {
            // The list is created here so that AddNewRow can read Count and add to it without a
            // null check.
            this.detailEntry = new List<Test040501DetailEntry>();
        }

        public Test040501Entry(Action refreshData) : this()
        {
            // Chaining to this() first means the detail list exists before the callback is stored.
            RefreshData = refreshData;
        }

        /// <summary>
        /// 增加试验组
        /// </summary>
        public void AddNewRow()
        {
            // MAX_DETAIL comes from BaseEntry. Once that many rows exist, the call returns
            // quietly: no row is added and no refresh is made.
            if (DetailEntry.Count >= MAX_DETAIL)
                return;

            Test040501DetailEntry entry = new Test040501DetailEntry();
            // Serials are 1-based and follow the list length, so with two rows already present the
            // new row gets 3.
            entry.TestSerial =  (DetailEntry.Count + 1);
            this.DetailEntry.Add(entry);
            if (RefreshData != null)
                RefreshData();
        }
    }
}
