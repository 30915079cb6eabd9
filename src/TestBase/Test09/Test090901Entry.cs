/*
 * Holds the seam slippage test header and its detail rows, capped at three, and keeps their
 * average current. AddNewRow creates each row with the header's test serial ID and callbacks. It
 * also subscribes AutoAvgPctLoss to the row's event, so row changes recompute AvgPctLoss.
 * RemoveNullRow drops rows flagged as empty, and setting TestSerialID copies the ID into rows that
 * lack one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 测试准备_接缝滑移量测试入口
    /// </summary>
    [Serializable]
    public class Test090901Entry : BaseEntry
    {
        /// <summary>
        /// 明细1 固定3个
        /// </summary>
        public const int Detail_count = 3;

        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test090901EntryRefreshData RefreshData;

        /// <summary>
        /// 刷新消息
        /// </summary>
        [NonSerialized]
        public Test090901EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 测试单ID，固定Guid(32)
        /// </summary>
        private string _testserialid;

        /// <summary>
        /// 平均接缝滑移量
        /// </summary>
        private Decimal? _avgpctloss;

        /// <summary>
        /// 明细1入口值
        /// </summary>
        private List<Test090901DetailEntry> detailEntry;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test090901Entry()
        {
            // The list starts empty; rows come from AddNewRow or from assigning DetailEntry.
            detailEntry = new List<Test090901DetailEntry>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test090901Entry(Test090901EntryRefreshData refreshData, Test090901EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        /// <summary>
        /// 测试单ID，固定Guid(32)
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }

            set
            {
                _testserialid = value;

                // Only rows whose ID is null or empty receive the new value; rows that already
                // hold an ID keep it.
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// 平均接缝滑移量
        /// </summary>
        public Decimal? AvgPctLoss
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
        /// 明细1 类型
        /// </summary>
        public List<Test090901DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }

            set
            {
                // An assigned list is used as given; its rows are not subscribed to AutoAvgPctLoss
                // here.
                detailEntry = value;
            }
        }

        /// <summary>
        /// 初始化明细1测试单ID，与主测试单保持一致
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test090901DetailEntry item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动运算平均接缝滑移量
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

                // Rows without a PPctLoss are left out, so the average covers only filled rows.
                // With values 1.20 and 1.35 and one empty row, the list is {1.20, 1.35}.
                List<decimal> aryCalAll = (from item in DetailEntry
                                           where item.PPctLoss != null
                                           select (decimal)item.PPctLoss).ToList();

                Decimal? calRs = TestCalculate.AutoAvg(aryCalAll);

                // A null result clears the average; otherwise the value is passed to RoundNumeric
                // with 2.
                if (calRs == null)
                {
                    AvgPctLoss = null;
                }
                else
                {
                    AvgPctLoss = DataConvert.RoundNumeric(calRs.Value, 2);
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 在明细1中增加一行
        /// </summary>
        public void AddNewRow()
        {
            // Once three rows exist, further calls do nothing and raise no refresh.
            if (DetailEntry.Count >= Detail_count)
            {
                return;
            }

            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int testSerail = 1;
            // With rows holding serials 1 and 3, the loop stops at 2.
            while (DetailEntry.Any(item => item.TestSerial == testSerail))
            {
                testSerail++;
            }

            Test090901DetailEntry entry1 = new Test090901DetailEntry()
            {
                TestSerialID = TestSerialID,
                TestSerial = testSerail,
                RefreshData = RefreshData,
                RefreshMsg=RefreshMsg
            };

            // Each row gets its own subscription, so a change in any row recomputes the average
            // over all rows.
            entry1.AutoAvgPctLoss += new Test090901EntryAutoAvg(AutoAvgPctLoss);

            DetailEntry.Add(entry1);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 去掉测量值都为空的行，流转到下个岗位前使用
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates a copy, because removing from DetailEntry while enumerating it directly
            // would throw.
            foreach (Test090901DetailEntry item in DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    DetailEntry.Remove(item);
                }
            }

            // The refresh runs even when no row was removed.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
