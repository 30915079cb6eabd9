/*
 * Keeps the detail rows of one test record and adds rows on request. Each new row is numbered from
 * the current list size. Its SetMsg event is wired to this entry's SetMsg, so row messages land in
 * OverProofInfo. After each add, the RefreshData callback runs when one was given.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 土壤检测数据基类(重金属)
    /// </summary>
    /// <seealso cref="Entry.TestBase.BaseEntry" />
    [Serializable]
    public class Test010501Entry : BaseEntry
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized entry has no callback and AddNewRow then
        /// skips the refresh.
        /// </summary>
        [NonSerialized]
        public Test010501EntryRefreshData RefreshData;

        /// <summary>
        /// Row cap: once the list holds this many rows, AddNewRow returns without adding or
        /// refreshing.
        /// </summary>
        private const int Detail_count = 9999;

        private string _testserialid;

        /// <summary>
        /// 主键ID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private List<Test010501DetailEntry> detailEntry;

        /// <summary>
        /// 土壤检测数据子列表(Pb,Cd等)
        /// </summary>
        public List<Test010501DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        public Test010501Entry()
        {
            detailEntry = new List<Test010501DetailEntry>();
        }

        public Test010501Entry(Test010501EntryRefreshData refreshData) : this()
        {
            RefreshData = refreshData;
        }

        public void SetMsg(string value)
        {
            // A row whose two trials still differ keeps the warning shown, whichever row was
            // edited last.
            if (string.IsNullOrEmpty(value) && DetailEntry.Exists(o => o.PSG1.HasValue && o.PSG2.HasValue
                && Test010501DetailEntry.IsOverDiff(o.PSG1.Value, o.PSG2.Value)))
            {
                return;
            }
            // A non-empty value always replaces the message, and so does an empty one when no row
            // still differs.
            OverProofInfo = value;
        }

        public void AddNewRow()
        {
            if (DetailEntry.Count >= Detail_count)
            {
                return;
            }
            Test010501DetailEntry entry = new Test010501DetailEntry();
            //检测次数为列表数量+1
            entry.PTestSerial = (DetailEntry.Count + 1);
            entry.SetMsg += SetMsg;
            DetailEntry.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
