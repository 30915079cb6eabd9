/*
 * Holds at most two detail rows and derives their rounded average, dAvg. AddNewRow creates each
 * row, copies the parent's serial ID and refresh delegates into it, and subscribes AutodAvg to the
 * row's AutodAvg event. When the two d readings differ by more than 20, AutodAvg clears the
 * average and puts MSG1 into OverProofInfo. Otherwise it averages the readings and rounds the
 * result to a multiple of 10. RemoveNullRow drops rows flagged as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040103Entry : BaseEntry
    {
        public const int DETAIL1_COUNT = 2;
        private const string MSG1 = "两次试验结果超差，请重新试验！";

        string _testserialid;
        Decimal? _davg;

        /// <summary>
        /// Both delegates are NonSerialized, so they are null after deserialization until assigned
        /// again.
        /// </summary>
        [NonSerialized]
        public Test040103EntryRefreshData RefreshData;
        [NonSerialized]
        public Test040103EntryShowAvgMessage RefreshMsg;

        List<Test040103DetailEntry> detailEntry;

        public Test040103Entry()
        {
            detailEntry = new List<Test040103DetailEntry>();
        }

        public Test040103Entry(Test040103EntryRefreshData refreshData, Test040103EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                // Overwrites the ID of every existing row, including rows that already had one.
                InitDetailTestSerialID();
            }
        }

        public Decimal? dAvg
        {
            get
            {
                return _davg;
            }
            set
            {
                _davg = value;
            }
        }

        public List<Test040103DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            set
            {
                detailEntry = value;
            }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in detailEntry)
                {
                    item.TestSerialID = TestSerialID;
                }

            }
            catch (Exception oe)
            {
                Utlity.LogManage.GetInstance().WriteError(oe.Message + "\n" + oe.StackTrace);
                throw oe;
            }
        }

        /// <summary>
        /// Runs from each detail row's AutodAvg event. It expects at least two rows and clears
        /// the average if there are fewer.
        /// </summary>
        void AutodAvg()
        {
            // Cleared first so a message from an earlier out-of-tolerance pair does not remain
            // once the readings agree or a row is missing.
            OverProofInfo = string.Empty;
            if (DetailEntry.Count >= DETAIL1_COUNT && DetailEntry[0].d != null && DetailEntry[1].d != null)
            {
                decimal diff = Math.Abs(DetailEntry[0].d.Value - DetailEntry[1].d.Value);
                // A difference of exactly 20 still counts as within tolerance.
                if (diff > 20)
                {
                    dAvg = null;
                    OverProofInfo = MSG1;
                }
                else
                {
                    decimal tempDataValue = (DetailEntry[0].d.Value + DetailEntry[1].d.Value) / 2;
                    // Rounds the mean to the nearest multiple of 10. Example: 1234 and 1250 differ
                    // by 16, their mean is 1242, 124.2 rounds to 124, and the result is 1240.
                    dAvg = Utlity.DataConvert.RoundNumeric(tempDataValue / 10, 0) * 10;
                }              
            }
            else
            {
                dAvg = null;
            }
            if (null != RefreshData)
            {
                RefreshData();
            }

        }

        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }

        public void AddNewRow()
        {     
			 if (detailEntry.Count >= DETAIL1_COUNT)
            {
                return;
            }
            // Rows are numbered 1 and 2 in order of creation.
            int testSerial = detailEntry.Count + 1;
            Test040103DetailEntry temp = new Test040103DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = testSerial,
                RefreshData = this.RefreshData,
                RefreshMsg = this.RefreshMsg
            };
            // The row's AutodAvg event triggers this parent's AutodAvg, which reads both rows.
            temp.AutodAvg += new Test040103EntryAutodAvg(AutodAvg);
            detailEntry.Add(temp);
            if (null != RefreshData)
            {
                RefreshData();
            }
        }
        public void RemoveNullRow()
        {
            // Iterates over a ToList copy because removing from detailEntry while enumerating it
            // would throw InvalidOperationException.
            foreach (var item in detailEntry.ToList())
            {
                if (true == item.IsNullEntry)
                {
                    detailEntry.Remove(item);
                }

            }
            if (null != RefreshData)
            {
                RefreshData();
            }
        }
    }
}
