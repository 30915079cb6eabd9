/*
 * Keeps a test header with at most Detail_count detail rows. Setting TestSerialID copies the ID
 * into rows that lack one. AddNewRow creates a row carrying the header's ID, the lowest free
 * TestSerial and both callbacks, and RemoveNullRow drops rows whose IsNullEntry is true. Both list
 * operations end by invoking RefreshData when it is set, so the callback given to the constructor
 * drives the refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test091101Entry : BaseEntry
    {
        /// <summary>
        /// 明细数据数量
        /// </summary>
        public const int Detail_count = 3;

        /// <summary>
        /// Both callbacks are excluded from serialization, so a deserialized header has them null
        /// until they are assigned again.
        /// </summary>
        [NonSerialized]
        public Test091101EntryRefreshData RefreshData;

        [NonSerialized]
        public Test091101EntryShowAvgMessage RefreshMsg;
        public Test091101Entry()
        {
            this.detailEntry = new List<Test091101DetailEntry>();
        }

        public Test091101Entry(Test091101EntryRefreshData refreshData, Test091101EntryShowAvgMessage refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }

        private string _testserialid;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            // Only rows whose TestSerialID is null or empty are filled; rows that already hold an
            // ID keep it. Assigning DetailEntry later does not repeat this copy. If the list is
            // null the loop throws, and the error is logged and then rethrown.
            set
            {
                _testserialid = value;
                this.InitDetailTestSerialID();
            }
        }

        private Decimal? _avgpctloss;

        private List<Test091101DetailEntry> detailEntry;
        /// <summary>
        /// 明细集合
        /// </summary>
        public List<Test091101DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in this.detailEntry)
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
            // At three rows the call returns without adding a row and without calling RefreshData.
            if (this.DetailEntry.Count >= Detail_count)
            {
                return;
            }

            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int inserial = 1;
            // Example: rows with TestSerial 1 and 3 give 2 for the new row. The cap above means
            // the loop stops at 3 or lower.
            while (this.DetailEntry.Any(item => item.TestSerial == inserial))
            {
                inserial++;
            }
            Test091101DetailEntry test = new Test091101DetailEntry()
            {
                TestSerialID = TestSerialID,
                TestSerial = inserial,
                RefreshData = this.RefreshData,
                RefreshMsg = this.RefreshMsg
            };
            this.DetailEntry.Add(test);
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        public void RemoveNullRow()
        {
            // Iterates over a copy made by ToList, because removing from the list being enumerated
            // would throw InvalidOperationException. RefreshData is invoked even when no row was
            // removed.
            foreach (Test091101DetailEntry item in this.DetailEntry.ToList<Test091101DetailEntry>())
            {
                if (item.IsNullEntry)
                {
                    this.DetailEntry.Remove(item);
                }
            }

            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
    }
}
