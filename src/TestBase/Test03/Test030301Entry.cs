/*
 * Holds a test record with at most one detail row. Setting TestSerialID stamps it onto rows that
 * lack one, and AddNewRow creates the row with the current serial id and then invokes the
 * RefreshData callback when it is set.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030301Entry : BaseEntry
    {
        public const int DETAIL_COUNT = 1;
        public Test030301Entry()
        {
            DetailEntry = new List<Test030301DetailEntry>();
        }

        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            // Existing non-empty row ids are left unchanged; on failure the error is logged and
            // rethrown.
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        private List<Test030301DetailEntry> detailEntry;
        public List<Test030301DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test030301DetailEntry item in this.detailEntry)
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
                throw ex;
            }
        }

        public void AddNewRow()
        {
            // Once DETAIL_COUNT (1) rows exist, the call adds nothing and skips RefreshData.
            if (this.DetailEntry.Count >= DETAIL_COUNT)
            {

            }
            else
            {
                // Unlike the other parent entries here, the new row receives only the serial id
                // and no callbacks.
                Test030301DetailEntry item = new Test030301DetailEntry 
                {
                    TestSerialID = this.TestSerialID
                };
                this.DetailEntry.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }


        }
    }
}
