/*
 * Holds the header of one 0.111.01 test record: a serial ID and a growable list of detail rows.
 * Rows are appended through AddNewRow, which stops at a fixed cap and then calls an optional
 * refresh callback supplied through the second constructor.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test01
{
    #region 0.111.01 含水率
    /// <summary>
    /// 含水率试验
    /// </summary>
    [Serializable]
    public class Test011101Entry : BaseEntry
    {
        /// <summary>
        /// Upper bound on detail rows; AddNewRow does nothing once the list has reached it.
        /// </summary>
        private const int Detail_count = 9999;
        /// <summary>
        /// Excluded from serialization, so a deserialized instance has no callback and AddNewRow's
        /// null check skips the call.
        /// </summary>
        [NonSerialized]
        public Test011101EntryRefreshData RefreshData;

        string _testserialid;
        /// <summary>
        /// 试验编号:  E3-0.111.01  
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { this._testserialid = value; }
        }

        /// <summary>
        /// 含水量试验详细表
        /// </summary>
        List<Test011101DetailEntry> detailEntry;
        public List<Test011101DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        public Test011101Entry()
        {
            this.detailEntry = new List<Test011101DetailEntry>();
        }

        public Test011101Entry(Test011101EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow()
        {
            if (this.DetailEntry.Count >= Detail_count)
            {
                return;
            }
            Test011101DetailEntry detailEntry = new Test011101DetailEntry();
            this.DetailEntry.Add(detailEntry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }


    #endregion
}
