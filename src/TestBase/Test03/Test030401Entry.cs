/*
 * Holds a test serial ID, at most DETAIL_COUNT (one) detail rows, and two callbacks supplied
 * through the second constructor. AddNewRow builds a row that carries this entry's serial ID and
 * both callbacks. It subscribes SetMsg to the row so the row's messages land in the base
 * OverProofInfo, adds the row, and then calls RefreshData if it is set.
 */
using System;
using System.Collections.Generic;
using Entry.TestBase.Test07;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030401Entry : BaseEntry
    {
        public const int DETAIL_COUNT = 1;

        /// <summary>
        /// Both callbacks are excluded from serialization, so a deserialized entry has them null
        /// until they are assigned again.
        /// </summary>
        [NonSerialized]
        public Test030401EntryRefreshData RefreshData;

        [NonSerialized]
        public Test030401EntryShowAvgMessage RefreshMsg;

        private string _testserialid;
        private List<Test030401DetailEntry> detailEntry;

        public Test030401Entry()
        {
            this.detailEntry = new List<Test030401DetailEntry>();
        }

        public Test030401Entry(Test030401EntryRefreshData refreshData, Test030401EntryShowAvgMessage refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public List<Test030401DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// Handler for each row's SetMsg: any message a row sends replaces this entry's
        /// OverProofInfo.
        /// </summary>
        public void SetMsg(string value)
        {
            base.OverProofInfo = value;
        }

        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }
            // The row copies the serial ID when it is created; changing TestSerialID afterwards is
            // not pushed to rows that already exist.
            Test030401DetailEntry de = new Test030401DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            // The handler is subscribed before the row is added, so the row is wired as soon as it
            // appears in the list.
            de.SetMsg += new TestSetStr(this.SetMsg);
            this.DetailEntry.Add(de);

            if(RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
