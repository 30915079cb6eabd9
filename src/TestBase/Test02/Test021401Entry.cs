/*
 * Holds a test record with two independent detail lists, each limited to DETAIL_COUNT rows.
 * Setting TestSerialID stamps it onto rows in both lists that lack one. AddNewRow and AddNewRow2
 * create a row carrying the serial id and both callbacks. They subscribe the row's SetMsg event to
 * this object's SetMsg, so text sent by a row lands in OverProofInfo, and then invoke RefreshData
 * when it is set.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test021401Entry : BaseEntry
    {
        public const int DETAIL_COUNT = 1;
        /// <summary>
        /// Not serialized, so these callbacks are null after deserialization until reassigned.
        /// </summary>
        [NonSerialized]
        public Test021401EntryRefreshData RefreshData;
        [NonSerialized]
        public Test021401EntryShowAvgMessage RefreshMsg;
        public Test021401Entry()
        {
            detailEntry = new List<Test021401DetailEntry>();
            detailEntry2 = new List<Test021401DetailEntry2>();
        }

        public Test021401Entry(Test021401EntryRefreshData refreshData, Test021401EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            // Only rows with a null or empty TestSerialID are updated, in both lists.
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        private List<Test021401DetailEntry> detailEntry;
        public List<Test021401DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test021401DetailEntry2> detailEntry2;
        public List<Test021401DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test021401DetailEntry item in this.detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }

                foreach (Test021401DetailEntry2 item in this.detailEntry2)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                // After logging, the exception is thrown again, so a failure reaches whoever set
                // TestSerialID.
                throw ex;
            }
        }

        /// <summary>
        /// Handler for each row's SetMsg event; whatever a row sends replaces OverProofInfo, so the
        /// most recent message from either list is the one kept.
        /// </summary>
        public void SetMsg(string value)
        {
                this.OverProofInfo = value;
        }

        public void AddNewRow()
        {
            // Once DETAIL_COUNT (1) rows exist, the method returns without adding a row or
            // refreshing.
            if (this.DetailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }
            else
            {
                int detailSerial = DetailEntry.Count + 1;
                Test021401DetailEntry item = new Test021401DetailEntry
                {
                    TestSerialID = this.TestSerialID,
                    RefreshData = this.RefreshData,
                    RefreshMsg = this.RefreshMsg
                };
                // Within this class, only rows created by AddNewRow and AddNewRow2 are wired to
                // forward their messages.
                item.SetMsg += new Test021401EntrySetStr(SetMsg);
                this.DetailEntry.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        public void AddNewRow2()
        {
            // Same cap as AddNewRow but checked against DetailEntry2, so each list can hold one
            // row independently.
            if (this.DetailEntry2.Count >= DETAIL_COUNT)
            {
                return;
            }
            else
            {
                int detailSerial = DetailEntry2.Count + 1;
                Test021401DetailEntry2 item = new Test021401DetailEntry2 
                { 
                    TestSerialID = this.TestSerialID,
                    RefreshData = this.RefreshData,
                    RefreshMsg = this.RefreshMsg
                };
                item.SetMsg += new Test021401EntrySetStr(SetMsg);
                this.DetailEntry2.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }
    }
}
