/*
 * Holds one test record whose rows are specimen groups; each row gets a group number, age, test
 * date and form date when it is added. Each row is wired to RefreshData and to AutoAvgFoldStrth
 * and AutoAvgCmprStrth. These average the row's readings with a ±10% outlier filter, write the
 * result back onto the row and set the shared OverProofInfo message. The direct-fold flag is one
 * field behind two properties; only PIsDirectFold pushes it to the rows, refreshes, and raises
 * SetDirectFold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 试验005-18-1:干缩养护
    /// </summary>
    [Serializable]
    public class Test051801Entry : BaseEntry
    {
        /// <summary>
        /// These callbacks are not serialized, so they are null after deserialization until
        /// reassigned.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        [NonSerialized]
        public Test051801SetDirectFold SetDirectFold;

        private const int DETAIL_COUNT = 6;
        private const int MIN_GROUP_COUNT = 1;

        private const int FGROUP_DAYS = 3;
        private const int OGROUP_DAYS = 28;

        private const string AVG_MSG1 = "抗折试验结果中至少有两个值与平均值的差值超过平均值的±10%，请重新试验！";
        private const string AVG_MSG2 = "抗压试验结果中至少有两个值与平均值的差值超过平均值的±10%，请重新试验！";

        public Test051801Entry()
        {
            DetailEntry = new List<Test051801DetailEntry>();
        }

        public Test051801Entry(Action refreshData, Action refreshMsg, Test051801SetDirectFold setDirectFold) : this()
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
                // Stores the flag without touching rows or callbacks; PIsDirectFold is the
                // property that propagates it.
                _isdirectfold = value;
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
                // The rows are updated and RefreshData runs before SetDirectFold reports the new
                // value.
                SetIsDirectFold();
                if (SetDirectFold != null)
                    SetDirectFold(value);
            }
        }

        private List<Test051801DetailEntry> detailEntry;
        /// <summary>
        /// 表格数据
        /// </summary>
        public List<Test051801DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// 设置IsDirectFold
        /// </summary>
        public void SetIsDirectFold()
        {
            try
            {
                foreach (var item in DetailEntry)
                {
                    // Copies the shared flag into each row's PIsDirectFold; rows added afterwards
                    // by AddNewRow do not get it.
                    item.PIsDirectFold = IsDirectFold;
                }
                if (RefreshData != null)
                {
                    RefreshData();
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
        public void AutoAvgFoldStrth(Test051801DetailEntry detail)
        {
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
            // The mean of all three readings is the filter reference. For example, 30, 33 and 31
            // give a mean of about 31.33 and a limit of about 3.13; every reading is within it, so
            // the average is 94 / 3, rounded to 31.3.
            decimal avg = values.Sum().Value / values.Count;
            foreach (var item in values.ToList())
            {
                if (Math.Abs(item.Value - avg) > avg * 0.1M)
                    values.Remove(item);
            }
            // Fewer than two kept readings fails the group: the average is cleared and the retest
            // message is set.
            if (values.Count() < 2)
            {
                detail.AvgFoldStrth = null;
                this.OverProofInfo = AVG_MSG1;
            }
            else
            {
                detail.AvgFoldStrth = DataConvert.RoundNumeric(values.Sum().Value / values.Count(), 1);
            }
        }

        /// <summary>
        /// 自动计算平均抗压强度
        /// </summary>
        /// <param name="detail"></param>
        public void AutoAvgCmprStrth(Test051801DetailEntry detail)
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
            // Six compressive readings; the group is rejected when two or more lie more than 10%
            // from the six-value mean.
            decimal avg = values.Sum().Value / values.Count;
            foreach (var item in values.ToList())
            {
                if (Math.Abs(item.Value - avg) > avg * 0.1M)
                    values.Remove(item);
            }
            // If every reading is 0, the limit is 0 and no reading differs from the mean, so all
            // six are kept and the average is 0.
            if (values.Count() < 5)
            {
                detail.AvgCmprStrth = null;
                this.OverProofInfo = AVG_MSG2;
            }
            else
            {
                detail.AvgCmprStrth = DataConvert.RoundNumeric(values.Sum().Value / values.Count(), 1);
            }
        }

        /// <summary>
        /// 添加行
        /// </summary>
        public void AddNewRow()
        {
            // No row limit is checked: each call appends a row numbered by the current count plus
            // one. Group 1 gets age 3 days and every later group 28, and the form date lies that
            // many days before today.
            int order = DetailEntry.Count + 1;
            int age = order == 1 ? FGROUP_DAYS : OGROUP_DAYS;
            // TestSerialID is copied when the row is created; a later change to the entry's ID is
            // not passed to rows that already exist.
            Test051801DetailEntry item = new Test051801DetailEntry
            {
                TestSerialID = this.TestSerialID,
                SpecGroupID = order,
                SpecTestDate = DateTime.Today,
                FormDate = DateTime.Today.AddDays(age * -1),
                Age = age
            };
            // Callbacks are assigned with =, replacing anything the new row held; the entry's
            // current delegates are copied, so reassigning them on the entry later does not reach
            // existing rows.
            item.RefreshData = RefreshData;
            item.AutoAvgFoldStrth = new Test051801DetailEntryAvgFoldStrth(AutoAvgFoldStrth);
            item.AutoAvgCmprStrth = new Test051801DetailEntryAvgCmprStrth(AutoAvgCmprStrth);
            DetailEntry.Add(item);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
