/*
 * Holds one test record as five row lists, each capped by its count constant and filled through
 * the AddNewRow methods. New rows receive the entry's callbacks. Rows of the first two lists can
 * set the shared OverProofInfo message through SetMsg. Rows of the fifth list call back into
 * AutoAvgFoldStrth and AutoAvgCmprStrth, which average their readings with a ±10% outlier filter
 * and write the result onto the row. The direct-fold flag is one field behind two properties;
 * setting either pushes it to every row in DetailEntry5 and then reports it through SetDirectFold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 试验004-01-1:砂的取样
    /// </summary>
    [Serializable]
    public class Test040101Entry : BaseEntry
    {
        /// <summary>
        /// These callbacks are left out of serialization and are null after deserialization until
        /// reassigned; each place that invokes one here checks for null first.
        /// </summary>
        [NonSerialized]
        public Test040101EntryRefreshData RefreshData;
        [NonSerialized]
        public Test040101EntryShowAvgMessage RefreshMsg;
        [NonSerialized]
        public Test040101SetDirectFold SetDirectFold;

        /// <summary>
        /// Per-list row limits checked by the AddNewRow methods; once a list is full, further calls
        /// add nothing and skip the refresh.
        /// </summary>
        public const int DETAIL_COUNT = 1;
        public const int DETAIL2_COUNT = 1;
        public const int DETAIL3_COUNT = 1;
        public const int DETAIL4_COUNT = 1;
        public const int DETAIL5_COUNT = 2;

        /// <summary>
        /// Age in days for DetailEntry5 rows: group 1 gets FGROUP_DAYS and the second group
        /// OGROUP_DAYS, and the row's form date is set that many days before today.
        /// </summary>
        public const int FGROUP_DAYS = 3;
        private const int OGROUP_DAYS = 28;

        private const string AVG_MSG51 = "抗折试验结果中至少有两个值超过平均值的±10%，请重新试验！";
        private const string AVG_MSG52 = "抗压试验结果中至少有两个值超过平均值的±10%，请重新试验！";

        public Test040101Entry()
        {
            this.detailEntry = new List<Test040101DetailEntry>();
            this.detailEntry2 = new List<Test040101DetailEntry2>();
            this.detailEntry3 = new List<Test040101DetailEntry3>();
            this.detailEntry4 = new List<Test040101DetailEntry4>();
            this.detailEntry5 = new List<Test040101DetailEntry5>();
        }

        public Test040101Entry(Test040101EntryRefreshData refreshData, Test040101EntryShowAvgMessage refreshMsg, Test040101SetDirectFold setDirectFold)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
            this.SetDirectFold = setDirectFold;
        }

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get;
            set;
        }

        private bool _isdirectfold = false;
        /// <summary>
        /// 是否需要直接折断
        /// </summary>
        public bool IsDirectFold
        {
            get
            {
                return _isdirectfold;
            }
            set
            {
                _isdirectfold = value;
                // The rows are updated before SetDirectFold fires, so the callback sees them
                // already changed; rows added later by AddNewRow5 are not given the flag.
                SetIsDirectFold();
                if (SetDirectFold != null)
                    SetDirectFold(value);
            }
        }

        public bool PIsDirectFold
        {
            get
            {
                return _isdirectfold;
            }
            set
            {
                _isdirectfold = value;
                // Pushes to the rows' PIsDirectFold instead of IsDirectFold; both entry properties
                // share _isdirectfold.
                SetPIsDirectFold();
                if(SetDirectFold != null)
                    SetDirectFold(value);
            }
        }

        private List<Test040101DetailEntry> detailEntry;
        /// <summary>
        /// 表格数据
        /// </summary>
        public List<Test040101DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test040101DetailEntry2> detailEntry2;
        /// <summary>
        /// 表格数据
        /// </summary>
        public List<Test040101DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }

        private List<Test040101DetailEntry3> detailEntry3;
        /// <summary>
        /// 表格数据
        /// </summary>
        public List<Test040101DetailEntry3> DetailEntry3
        {
            get { return detailEntry3; }
            set { detailEntry3 = value; }
        }

        private List<Test040101DetailEntry4> detailEntry4;
        /// <summary>
        /// 表格数据
        /// </summary>
        public List<Test040101DetailEntry4> DetailEntry4
        {
            get { return detailEntry4; }
            set { detailEntry4 = value; }
        }

        private List<Test040101DetailEntry5> detailEntry5;
        /// <summary>
        /// 表格数据
        /// </summary>
        public List<Test040101DetailEntry5> DetailEntry5
        {
            get { return detailEntry5; }
            set { detailEntry5 = value; }
        }

        /// <summary>
        /// 设置IsDirectFold
        /// </summary>
        public void SetIsDirectFold()
        {
            try
            {
                // DetailEntry5 must be non-null; a null list makes the loop throw, and the
                // exception is logged and rethrown.
                foreach (var item in DetailEntry5)
                {
                    item.IsDirectFold = IsDirectFold;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 设置IsDirectFold
        /// </summary>
        public void SetPIsDirectFold()
        {
            try
            {
                foreach (var item in DetailEntry5)
                {
                    item.PIsDirectFold = PIsDirectFold;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算平均抗折强度
        /// </summary>
        /// <param name="detail"></param>
        public void AutoAvgFoldStrth(Test040101DetailEntry5 detail)
        {
            // Cleared first so a message from an earlier calculation does not linger; when a
            // reading is missing, the method returns with the average null and no message.
            this.OverProofInfo = string.Empty;
            List<decimal?> values = new List<decimal?>();
            values.Add(detail.FoldStrth1);
            values.Add(detail.FoldStrth2);
            values.Add(detail.FoldStrth3);
            foreach (var item in values)
            {
                if (item == null)
                {
                    detail.AvgFoldStrth = null;
                    return;
                }
            }
            // The mean of all three readings is the filter reference and is not recomputed after
            // removals. For example, 5.0, 5.2 and 6.0 give a mean of 5.4 and a limit of 0.54; 6.0
            // is 0.6 away and is dropped, leaving an average of 5.1.
            decimal avg = values.Sum().Value / values.Count;
            // Iterates over a copy because the loop removes from values. Remove drops the first
            // equal value, and equal values have the same deviation, so duplicates are either all
            // kept or all dropped.
            foreach (var item in values.ToList())
            {
                if (Math.Abs(item.Value -  avg) > avg * 0.1M)
                    values.Remove(item);
            }
            // With three readings, this rejects the group when two or more fall outside the limit.
            // For example, 5.0, 5.2 and 6.5 give a mean of about 5.567 and a limit of about 0.557;
            // both 5.0 and 6.5 exceed it, one value remains, and the average is cleared with the
            // retest message.
            if (values.Count() < 2)
            {
                detail.AvgFoldStrth = null;
                this.OverProofInfo = AVG_MSG51;
            }
            else
            {
                // Average of the kept readings only, rounded to one decimal by
                // DataConvert.RoundNumeric.
                detail.AvgFoldStrth = DataConvert.RoundNumeric(values.Sum().Value / values.Count(), 1);
            }

        }

        /// <summary>
        /// 自动计算平均抗压强度
        /// </summary>
        /// <param name="detail"></param>
        public void AutoAvgCmprStrth(Test040101DetailEntry5 detail)
        {
            this.OverProofInfo = string.Empty;
            List<decimal?> values = new List<decimal?>();
            values.Add(detail.CmprStrth1);
            values.Add(detail.CmprStrth2);
            values.Add(detail.CmprStrth3);
            values.Add(detail.CmprStrth4);
            values.Add(detail.CmprStrth5);
            values.Add(detail.CmprStrth6);
            foreach (var item in values)
            {
                if (item == null)
                {
                    detail.AvgCmprStrth = null;
                    return;
                }
            }
            // Six compressive readings, same 10% filter as the flexural average; two or more
            // readings outside it require a retest.
            decimal avg = values.Sum().Value / values.Count;
            foreach (var item in values.ToList())
            {
                if (Math.Abs(item.Value - avg) > avg * 0.1M)
                    values.Remove(item);
            }
            // Five of six must remain, so one outlier is tolerated. For example, 40, 41, 42, 40,
            // 41 and 50 give a mean of about 42.33 and a limit of about 4.23; only 50 is dropped,
            // and the average becomes 204 / 5 = 40.8.
            if (values.Count() < 5)
            {
                detail.AvgCmprStrth = null;
                this.OverProofInfo = AVG_MSG52;
            }
            else
            {
                detail.AvgCmprStrth = DataConvert.RoundNumeric(values.Sum().Value / values.Count(), 1);
            }
        }

        /// <summary>
        /// Handler given to rows of DetailEntry and DetailEntry2 so that they can write the entry's
        /// OverProofInfo.
        /// </summary>
        public void SetMsg(string value)
        {
            this.OverProofInfo = value;
        }
        /// <summary>
        /// 添加行(第一个Detail)
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count < DETAIL_COUNT)
            {
                Test040101DetailEntry item = new Test040101DetailEntry();
                // The row receives the entry's current delegates, so reassigning RefreshData or
                // RefreshMsg on the entry afterwards does not reach this row.
                item.RefreshData = RefreshData;
                item.RefreshMsg = RefreshMsg;
                item.SetMsg += new Test040101EntrySetStr(SetMsg);
                DetailEntry.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// 添加行(第二个Detail)
        /// </summary>
        public void AddNewRow2()
        {
            if (DetailEntry2.Count < DETAIL2_COUNT)
            {
                Test040101DetailEntry2 item = new Test040101DetailEntry2();
                item.RefreshData = RefreshData;
                item.RefreshMsg = RefreshMsg;
                item.SetMsg += new Test040101EntrySetStr(SetMsg);
                DetailEntry2.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// 添加行(第三个Detail)
        /// </summary>
        public void AddNewRow3()
        {
            // Rows of the third and fourth lists get no callbacks, so they cannot trigger
            // refreshes or set the message themselves.
            if (DetailEntry3.Count < DETAIL3_COUNT)
            {
                Test040101DetailEntry3 item = new Test040101DetailEntry3();
                DetailEntry3.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// 添加行(第四个Detail)
        /// </summary>
        public void AddNewRow4()
        {
            if (DetailEntry4.Count < DETAIL4_COUNT)
            {
                Test040101DetailEntry4 item = new Test040101DetailEntry4();
                DetailEntry4.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// 添加行(第五个Detail)
        /// </summary>
        public void AddNewRow5()
        {
            if (DetailEntry5.Count < DETAIL5_COUNT)
            {
                // 1 for the first row and 2 for the second; DETAIL5_COUNT prevents a third.
                int order = DetailEntry5.Count + 1;
                Test040101DetailEntry5 item = new Test040101DetailEntry5
                {
                    SpecGroupID = order,
                    SpecTestDate = DateTime.Today,
                };
                if (item.SpecGroupID == 1)
                {
                    item.Age = FGROUP_DAYS;
                }
                else
                {
                    item.Age = OGROUP_DAYS;
                }
                // Only fills a form date the new row does not already have: three days before
                // today for age 3, and 28 days before today for age 28.
                if (!item.FormDate.HasValue)
                {
                    item.FormDate = DateTime.Today.AddDays(item.Age.Value * -1);
                }
                // The += combines the entry's RefreshData with whatever the row already holds
                // instead of replacing it.
                item.RefreshData += RefreshData;
                // Links the row to the averaging methods, which clear or set the row's averages
                // and the entry's OverProofInfo.
                item.AutoAvgFoldStrth += new Test040101DetailEntryAvgFoldStrth(AutoAvgFoldStrth);
                item.AutoAvgCmprStrth += new Test040101DetailEntryAvgCmprStrth(AutoAvgCmprStrth);
                DetailEntry5.Add(item);
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }
    }
}
