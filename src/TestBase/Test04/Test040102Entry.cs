/*
 * Holds one test record with a list of specimen-group rows, and computes each row's fold and
 * compression strength averages. AddNewRow creates the rows. It copies this entry's TestSerialID
 * and RefreshData into each one and hands it AutoAvgFoldStrth and AutoAvgCmprStrth as callbacks,
 * so a row's averages are worked out by this entry. Setting PIsDirectFold pushes the flag into
 * every row, then calls RefreshData and SetDirectFold. Both average methods clear OverProofInfo
 * first and set it to a message only when too many readings fall outside ±10% of their mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
namespace Entry.TestBase.Test04
{
    /// <summary>
    /// Test040102 实体类
    /// </summary>
    [Serializable]
    public class Test040102Entry : BaseEntry
    {
        /// <summary>
        /// DetailEntry starts as an empty list, so AddNewRow and SetIsDirectFold can use it
        /// straight away.
        /// </summary>
        public Test040102Entry()
        {
            DetailEntry = new List<Test040102DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the row list exists before the
        /// callbacks are stored; any of the delegates may be null, and RefreshData and
        /// SetDirectFold are null-checked before each call here.
        /// </summary>
        public Test040102Entry(Action refreshData, Action refreshMsg, Test040102SetDirectFold setDirectFold)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            SetDirectFold = setDirectFold;
        }

        /// <summary>
        /// Delegates are marked NonSerialized, so a deserialized entry has them null until they are
        /// assigned again.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;   
        /// <summary>
        /// DETAIL_COUNT is the number of compression readings; AutoAvgCmprStrth keeps its average
        /// only when at least DETAIL_COUNT - 1 of them stay within ±10%.
        /// </summary>
        private const int DETAIL_COUNT = 6;
        private const int MIN_GROUP_COUNT = 1;
        /// <summary>
        /// Age in days given to a new row: FGROUP_DAYS for group 1 and OGROUP_DAYS for every later
        /// group.
        /// </summary>
        private const int FGROUP_DAYS = 3;
        private const int OGROUP_DAYS = 28;
        /// <summary>
        /// Messages placed in OverProofInfo when an average is refused: AVG_MSG1 by the fold
        /// calculation, AVG_MSG2 by the compression one.
        /// </summary>
        private const string AVG_MSG1 = "抗折试验结果中至少有两个值与平均值的差值超过平均值的±10%，请重新试验！";
        private const string AVG_MSG2 = "抗压试验结果中至少有两个值与平均值的差值超过平均值的±10%，请重新试验！";

        #region /// <summary>
        /// 对象的属性
        /// </summary>
        /// <summary>
        /// TestSerialID
        /// </summary>   
        private string _testserialid;
        public string TestSerialID
        {
            set { this._testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// 是否进行快速养护
        /// </summary>     
        private bool _isdirectfold = false;
        public bool IsDirectFold
        {
            set { this._isdirectfold = value; }
            get { return _isdirectfold; }
        }
        /// <summary>
        /// 详细状态
        /// </summary>
        private List<Test040102DetailEntry> detailEntry;

        public List<Test040102DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        #region /// <summary>
        /// 页面绑定属性
        /// </summary>
        /// <summary>
        /// IsDirectFold
        /// </summary>   
        public bool PIsDirectFold
        {
            // Unlike IsDirectFold, this setter propagates: the field is set first, SetIsDirectFold
            // then copies it into every row and refreshes, and only after that is SetDirectFold
            // told the new value.
            set
            {
                this._isdirectfold = value;
                SetIsDirectFold();
                if (SetDirectFold != null) SetDirectFold(value);
            }
            get { return _isdirectfold; }
        }
        [NonSerialized]
        public Test040102SetDirectFold SetDirectFold;
        public void SetIsDirectFold()
        {
            try
            {
                // A null DetailEntry throws here; the exception is logged and rethrown below.
                foreach (var entry in DetailEntry)
                {
                    entry.PIsDirectFold = IsDirectFold;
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
        /// 自动计算抗折强度平均值
        /// </summary>
        /// <param name="detail"></param>
        public void AutoAvgFoldStrth(Test040102DetailEntry detail)
        {
            // Cleared first, so a message left by an earlier failed calculation does not outlive a
            // successful one.
            this.OverProofInfo = string.Empty;
            List<decimal?> FoldStrthList = new List<decimal?>();
            FoldStrthList.Add(detail.FoldStrth1);
            FoldStrthList.Add(detail.FoldStrth2);
            FoldStrthList.Add(detail.FoldStrth3);
            foreach (decimal? d in FoldStrthList)
            {
                // All three readings are needed; a single missing value leaves the average empty
                // without setting any message.
                if (d == null)
                {
                    detail.AvgFoldStrth = null;
                    return;
                }
            }

            // The ±10% limit is measured from the mean of all three readings and is not recomputed
            // as values are dropped. Example: 5.0, 5.2 and 6.0 give a mean of 5.4 and a limit of
            // 0.54; 6.0 is 0.6 away and is dropped, so the average is (5.0 + 5.2) / 2 = 5.1.
            decimal? avg = FoldStrthList.Sum() / FoldStrthList.Count();
            // Iterates over a copy because matching values are removed from the list inside the
            // loop.
            foreach (decimal? d in FoldStrthList.ToList())
            {
                if (Math.Abs((decimal)(d - avg)) > (decimal)(avg * (decimal)0.10))
                {
                    FoldStrthList.Remove(d);
                }
            }
            // At least two of the three readings must survive, so at most one may be discarded.
            if (FoldStrthList.Count() >= 2)
            {
                detail.AvgFoldStrth = DataConvert.RoundNumeric((decimal)FoldStrthList.Sum() / FoldStrthList.Count(), 1);
            }
            else
            {
                detail.AvgFoldStrth = null;
                this.OverProofInfo = AVG_MSG1;
            }
        }

        /// <summary>
        /// 自动计算抗压强度平均值
        /// </summary>
        /// <param name="detail"></param>
        public void AutoAvgCmprStrth(Test040102DetailEntry detail)
        {
            // Same approach as the fold average, but over six readings, and a missing reading
            // again clears the average without a message.
            this.OverProofInfo = string.Empty;
            List<decimal?> CmprStrthList = new List<decimal?>();
            CmprStrthList.Add(detail.CmprStrth1);
            CmprStrthList.Add(detail.CmprStrth2);
            CmprStrthList.Add(detail.CmprStrth3);
            CmprStrthList.Add(detail.CmprStrth4);
            CmprStrthList.Add(detail.CmprStrth5);
            CmprStrthList.Add(detail.CmprStrth6);
            foreach (decimal? d in CmprStrthList)
            {
                if (d == null)
                {
                    detail.AvgCmprStrth = null;
                    return;
            }
        }

            // Example: 40, 41, 42, 43, 44 and 50 give a mean of 43.33 and a limit of 4.33; only 50
            // falls outside, leaving five readings that average 42.0.
            decimal? avg = CmprStrthList.Sum() / CmprStrthList.Count();
            foreach (decimal? d in CmprStrthList.ToList())
            {
                if (Math.Abs((decimal)(d - avg)) > (decimal)(avg * (decimal)0.10))
                {
                    CmprStrthList.Remove(d);
            }
        }

            // Only one of six may be dropped; if two or more exceed the limit, no average is
            // given.
            if (CmprStrthList.Count() >= DETAIL_COUNT - 1)
            {
                detail.AvgCmprStrth = DataConvert.RoundNumeric((decimal)CmprStrthList.Sum() / CmprStrthList.Count(), 1);
            }
            else
            {
                detail.AvgCmprStrth = null;
                this.OverProofInfo = AVG_MSG2;
            }
        }

        #endregion

        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            // Group numbers follow the current row count, so the first row is group 1 with age 3
            // and a form date three days before today; every later row gets age 28.
            int iGroupID = DetailEntry.Count + 1;
            int iDay = iGroupID == 1 ? FGROUP_DAYS : OGROUP_DAYS;
            Test040102DetailEntry newDetail = new Test040102DetailEntry
            {
                TestSerialID = this.TestSerialID, 
                SpecGroupID = iGroupID, 
                SpecTestDate = DateTime.Today,
                FormDate = DateTime.Today.AddDays(-iDay),
                Age = iDay
            };
            // The row receives this entry's average methods as callbacks; whichever row is passed
            // to them receives the average, while any warning goes into this entry's
            // OverProofInfo.
            newDetail.RefreshData = this.RefreshData;
            newDetail.AutoAvgFoldStrth = this.AutoAvgFoldStrth;
            newDetail.AutoAvgCmprStrth = this.AutoAvgCmprStrth;
            this.DetailEntry.Add(newDetail);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
