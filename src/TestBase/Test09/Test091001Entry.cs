/*
 * Keeps one consolidation-test record that owns a list of at most Detail_count (3) detail rows and
 * the average of those rows' PPctLoss values. AddNewRow gives each new row the next free serial,
 * the record's TestSerialID and both refresh callbacks, and subscribes the record's private
 * AutoAvgPctLoss to that row's event so the row can trigger a recount of the average. Setting
 * TestSerialID fills the id into rows that lack one, and RemoveNullRow drops rows flagged
 * IsNullEntry. Both row-changing methods call RefreshData afterwards when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test09
{
    #region Test091001Entry 壓密試驗之計算檔Entry
    /// <summary>
    /// Serializable with its detail list, but the two callback fields are NonSerialized, so a
    /// deserialized record has null callbacks until they are assigned, and AddNewRow then hands
    /// null callbacks to new rows.
    /// </summary>
    [Serializable]
    public class Test091001Entry : BaseEntry
    {
        #region Constant [常數設定]
        /// <summary>
        /// 明細最大筆數
        /// </summary>
        public const int Detail_count = 3;
        #endregion

        #region Nonserializable Object [不能被序列化的預設函式]
        /// <summary>
        /// 重新整理資料函式(但不序列化)
        /// </summary>
        [NonSerialized]
        public Test091001EntryRefreshData RefreshData;

        /// <summary>
        /// 重新整理顯示資訊函式(但不序列化)
        /// </summary>
        [NonSerialized]
        public Test091001EntryShowAvgMessage RefreshMsg;
        #endregion

        #region Local Variable [內部用宣告]
        private string _testserialid;
        private Nullable<decimal> _avgpctloss;
        private List<Test091001DetailEntry> detailEntry;
        #endregion

        #region Constructor [建構函式]
        public Test091001Entry()
        {
            detailEntry = new List<Test091001DetailEntry>();
        }

        public Test091001Entry(Test091001EntryRefreshData refreshData, Test091001EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }
        #endregion

        #region Properties [屬性]
        /// <summary>
        /// 物理性試驗之流水號
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                // The id is stored before propagating because InitDetailTestSerialID reads it back
                // through this getter; rows that already hold a non-empty id keep it, so a later
                // change does not rewrite them.
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }


        /// <summary>
        /// (壓密試驗)過潮值
        /// </summary>
        public Nullable<decimal> AvgPctLoss
        {
            get
            {
                return _avgpctloss;
            }
            set
            {
                _avgpctloss = value;
            }
        }
        /// <summary>
        /// 壓密試驗之計算過程明細檔
        /// </summary>
        public List<Test091001DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            // A list assigned here is used as is: its rows are not subscribed to AutoAvgPctLoss
            // and get no id until TestSerialID is set again; AddNewRow and RemoveNullRow need it
            // non-null, while AutoAvgPctLoss treats null as no average.
            set { detailEntry = value; }
        }
        #endregion

        #region InitDetailTestSerialID [初始化明細流水號]
        /// <summary>
        /// 初始化明細流水號
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region AutoAvgPctLoss [自動計算過潮率之平均值]
        /// <summary>
        /// 自動計算過潮率之平均值
        /// </summary>
        private void AutoAvgPctLoss()
        {
            try
            {
                if (DetailEntry == null)
                {
                    AvgPctLoss = null;
                    return;
                }

                // Rows with no PPctLoss are left out rather than counted as zero: values 12.3,
                // null and 12.8 give the list {12.3, 12.8}, and an empty list of rows gives an
                // empty list.
                List<decimal> autoAvgList = DetailEntry.Where(item => item.PPctLoss != null).Select(item => item.PPctLoss.Value).ToList();
                Nullable<decimal> newAvg = autoAvgList.AutoAvg();

                // A null from AutoAvg clears the stored average instead of keeping the previous
                // one; any other value is stored after RoundNumeric(1).
                if (newAvg == null)
                {
                    AvgPctLoss = null;
                }
                else
                {
                    AvgPctLoss = newAvg.Value.RoundNumeric(1);
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region AddNewRow 增加新項目
        /// <summary>
        /// 增加新項目
        /// </summary>
        public void AddNewRow()
        {
            if (this.DetailEntry.Count >= Detail_count)
            {
                return;
            }

            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int newSerial = 1;
            // With rows holding serials 1 and 3, the loop tests 1 (taken), then 2 (free), so the
            // new row gets 2.
            while (this.DetailEntry.Any(item => Convert.ToInt32(item.TestSerial) == newSerial))
            {
                newSerial++;
            }

            Test091001DetailEntry newEntry = new Test091001DetailEntry()
            { TestSerialID = this.TestSerialID, TestSerial = newSerial, RefreshData = this.RefreshData, RefreshMsg = this.RefreshMsg };
            // This subscription is the only link in this class from a row back to the record's
            // average; rows put into the list by other means are not subscribed.
            newEntry.AutoAvgPctLoss += AutoAvgPctLoss;
            this.DetailEntry.Add(newEntry);   

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion

        #region RemoveNullRow 移除空的項目
        /// <summary>
        /// 移除空的項目
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates over a copy so that removing from DetailEntry does not break the
            // enumeration; serials of removed rows become free for the next AddNewRow.
            foreach (var item in this.DetailEntry.ToList())
            {
                if (item.IsNullEntry == true)
                {                    
                    this.DetailEntry.Remove(item);
                }
            }

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion
    }
    #endregion
}
