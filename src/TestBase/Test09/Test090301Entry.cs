/*
 * Header entry for a form that allows only one detail row, because Detail_count is 1. It owns the
 * list of Test090301DetailEntry rows and copies its TestSerialID into rows that have none. New
 * rows receive its RefreshData and RefreshMsg callbacks and report messages back through SetMsg,
 * which writes OverProofInfo on this entry. RemoveNullRow drops rows whose IsNullEntry is set and
 * then asks for a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 乳化沥青 订单
    /// </summary>
    [Serializable]
    public class Test090301Entry : BaseEntry
    {
        [NonSerialized]
        public Test090301EntryRefreshData RefreshData;

        [NonSerialized]
        public Test090301EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 行数
        /// </summary>
        public const int Detail_count = 1;

        private string _testserialid;
        private int? _containertype;

        /// <summary>
        /// Created empty by the parameterless constructor. Rows assigned through the DetailEntry
        /// setter are not subscribed to SetMsg; only rows made by AddNewRow are.
        /// </summary>
        private List<Test090301DetailEntry> detailEntry;

        /// <summary>
        /// 适用于窗体间传参；SubEntryp中直接创建实例
        /// </summary>
        public Test090301Entry()
        {
            detailEntry = new List<Test090301DetailEntry>();
        }

        /// <summary>
        /// Chains to this() so the detail list exists before the callbacks are stored.
        /// </summary>
        public Test090301Entry(
            Test090301EntryRefreshData refreshData,
            Test090301EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                // The new ID reaches only detail rows whose own ID is null or empty; rows that
                // already carry an ID keep it.
                InitDetailTestSerialID();
            }
        }

        public int? ContainerType
        {
            get { return _containertype; }
            set { _containertype = value; }
        }

        /// <summary>
        /// Shares _containertype with ContainerType and raises no notification.
        /// </summary>
        public int? PContainerType
        {
            get { return _containertype; }
            set { _containertype = value; }
        }

        public List<Test090301DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #region Method

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test090301DetailEntry detail in detailEntry)
                {
                    if (string.IsNullOrEmpty(detail.TestSerialID))
                    {
                        detail.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void SetMsg(string value)
        {
            this.OverProofInfo = value;
        }

        #endregion

        #region 新增行

        public void AddNewRow()
        {
            // With Detail_count at 1, any call made after a row exists returns without adding
            // anything.
            if (DetailEntry.Count >= Detail_count)
            {
                return;
            }
            Test090301DetailEntry newone = new Test090301DetailEntry
            {
                TestSerialID = this.TestSerialID,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            // Subscribes this entry's SetMsg to the row's SetMsg event, so messages the row raises
            // end up in OverProofInfo.
            newone.SetMsg += new Test090301EntrySetStr(SetMsg);
            DetailEntry.Add(newone);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion

        #region  删除行

        public void RemoveNullRow()
        {
            // Loops over a ToList copy, because removing from the list while enumerating it
            // directly would throw InvalidOperationException.
            foreach (Test090301DetailEntry detail in DetailEntry.ToList())
            {
                if (detail.IsNullEntry)
                {
                    DetailEntry.Remove(detail);
                }
            }

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion
    }

}
