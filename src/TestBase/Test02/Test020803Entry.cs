/*
 * Holds a test record with at most one detail row and builds an over-limit message from that row.
 * Setting TestSerialID stamps the id onto rows that lack one. AddNewRow creates the row with the
 * same id and both callbacks, and RemoveNullRow drops rows flagged IsNullEntry. Both row-changing
 * methods then invoke RefreshData, when it is set, so a listener can react to the new row set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020803Entry : BaseEntry
    {
        public const int DETAIL_COUNT = 1;
        /// <summary>
        /// These callbacks are marked NonSerialized, so a deserialized instance has them null until
        /// they are reassigned; RefreshData is null-checked before each call here.
        /// </summary>
        [NonSerialized]
        public Test020803EntryRefreshData RefreshData;
        [NonSerialized]
        public Test020803EntryShowAvgMessage RefreshMsg;
        public Test020803Entry()
        {
            detailEntry = new List<Test020803DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the detail list exists before the callbacks
        /// are stored.
        /// </summary>
        public Test020803Entry(Test020803EntryRefreshData refreshData, Test020803EntryShowAvgMessage refreshMsg)
            :this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            // Rows added before the id was set receive it here; a row that already has an id keeps
            // it, even if this value changes later.
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        private String _overProofInfo;
        public String OverProofInfo
        {
            // Joins MSG1 and MSG2 of the first row with CRLF, skipping empty ones. Reading this
            // with no rows gives an empty string, and the value passed to the setter is never returned.
            get 
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (this.DetailEntry.Count == 0)
                {
                    return sb.ToString();
                }
                if (!string.IsNullOrEmpty(this.DetailEntry[0].MSG1))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(this.DetailEntry[0].MSG1);
                }
                if (!string.IsNullOrEmpty(this.DetailEntry[0].MSG2))     
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(this.DetailEntry[0].MSG2);
                }

                return sb.ToString();
            }
            set { _overProofInfo = value; }
        }


        private List<Test020803DetailEntry> detailEntry;
        public List<Test020803DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            // Replacing the list does not stamp TestSerialID onto its rows; that only happens when
            // TestSerialID is set afterwards.
            set { detailEntry = value; }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test020803DetailEntry item in this.detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so an error in this step does not escape
                // the TestSerialID setter.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
            }
        }

        public void AddNewRow()
        {
            // With DETAIL_COUNT at 1, a second call finds Count 1 and neither adds a row nor calls
            // RefreshData.
            if (this.DetailEntry.Count >= DETAIL_COUNT)
            {

            }
            else
            {
                // The new row gets the current serial id and both callbacks, so it can trigger the
                // same refresh and message handlers as its parent.
                Test020803DetailEntry item = new Test020803DetailEntry 
                { 
                    TestSerialID = this.TestSerialID,
                    RefreshData = this.RefreshData,
                    RefreshMsg = this.RefreshMsg
                };
                this.DetailEntry.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        public void RemoveNullRow()
        {
            // Iterates over a ToList copy because removing items from DetailEntry while
            // enumerating it directly would throw.
            foreach (Test020803DetailEntry item in DetailEntry.ToList())
            { 
                if(item.IsNullEntry)
                {
                    DetailEntry.Remove(item);
                }
            }

            // RefreshData runs even when no row was removed.
            if(RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
