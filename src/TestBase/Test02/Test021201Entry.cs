/*
 * Parent record for an angularity test with two detail lists, one for each test method. TestMethod
 * picks the active list: false uses DetailEntry (up to 3 rows, averaging Angularity) and true uses
 * DetailEntry2 (up to 5 rows, averaging tSmplAll). AutoAvgAngularity averages the active list and
 * assigns AvgAngularity. That setter pushes the average down to the active rows and calls
 * RefreshData. Each new row gets the parent's AutoAvgAngularity attached, so row edits can start a
 * recalculation. The two callbacks are not serialized and have to be supplied again, for example
 * through the second constructor.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 2-12-01：试验1-1平均角度计算实体类
    /// </summary>
    [Serializable]
    public class Test021201Entry : BaseEntry
    {
        /// <summary>
        /// 方法A
        /// </summary>
        public const Int32 DETAIL_COUNT = 3;
        /// <summary>
        /// 方法B
        /// </summary>
        public const Int32 DETAIL2_COUNT = 5;

        /// <summary>
        /// Called after averages are pushed down or rows are added. It is null after
        /// deserialization, and every call site checks for null first.
        /// </summary>
        [NonSerialized]
        public Test021201EntryRefreshData RefreshData;

        [NonSerialized]
        public Test021201EntryTestMethodChanged TestMethodChanged;

        #region 属性

        private String _testserialid;
        /// <summary>
        /// Setting the ID also copies it into any detail row that has none.
        /// </summary>
        public String TestSerialID
        {
            get { return _testserialid; }
            set {
                this._testserialid = value;
                this.InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// Defaults to false, so a new record starts on the DETAIL_COUNT list.
        /// </summary>
        private Boolean _testmethod = false;
        public Boolean TestMethod
        {
            get { return _testmethod; }
            set {
                var flag = false;
                // The flag makes a repeated assignment of the same value do nothing, with no
                // callback and no recompute.
                if (this._testmethod != value)
                {
                    flag = true;
                }
                this._testmethod = value;
                if (flag)
                {
                    if (this.TestMethodChanged != null)
                    {
                        // TestMethodChanged runs before the average is recomputed from the newly
                        // active list.
                        this.TestMethodChanged();
                    }
                    this.AutoAvgAngularity();
                }
            }
        }


        private decimal? _avgangularity;
        /// <summary>
        /// Every assignment, including the one inside AutoAvgAngularity, pushes the value to the
        /// active rows and triggers RefreshData.
        /// </summary>
        public decimal? AvgAngularity
        {
            get { return _avgangularity; }
            set
            {
                _avgangularity = value;
                this.InitDetailAvgAngularity();
            }
        }

        private List<Test021201DetailEntry> detailEntry;

        public List<Test021201DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test021201DetailEntry2> detailEntry2;

        public List<Test021201DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }
        #endregion

        #region Entry行为
        public Test021201Entry()
        {
            this.detailEntry = new List<Test021201DetailEntry>();
            this.detailEntry2 = new List<Test021201DetailEntry2>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so both lists exist before the callbacks are
        /// stored.
        /// </summary>
        public Test021201Entry(Test021201EntryRefreshData refreshData,Test021201EntryTestMethodChanged testMethodChanged) : this()
        {
            this.RefreshData = refreshData;
            this.TestMethodChanged = testMethodChanged;
        }
        #endregion

        #region 行为
        /// <summary>
        /// 初始化Detail的TestSerialID
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Only rows whose TestSerialID is null or empty are filled, so rows that already
                // carry their own ID keep it.
                foreach (var detailEntry in this.detailEntry)
                {
                    if (String.IsNullOrEmpty(detailEntry.TestSerialID))
                    {
                        detailEntry.TestSerialID = this.TestSerialID;
                    }
                }
                foreach (var detailEntry2 in this.detailEntry2)
                {
                    if (String.IsNullOrEmpty(detailEntry2.TestSerialID))
                    {
                        detailEntry2.TestSerialID = this.TestSerialID;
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
        /// 初始化Detail的平均角度
        /// </summary>
        private void InitDetailAvgAngularity()
        {
            try
            {
                // Only the active method's rows receive the average, and rows in the inactive list
                // keep whatever value they had.
                if (!this.TestMethod)
                {
                    foreach (var detailEntry in this.DetailEntry)
                    {
                        detailEntry.AvgAngularity = this.AvgAngularity;
                    }
                }
                else
                {
                    foreach (var detailEntry2 in this.DetailEntry2)
                    {
                        detailEntry2.AvgAngularity = this.AvgAngularity;
                    }
                }
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算AvgAngularity
        /// </summary>
        private void AutoAvgAngularity()
        {
            try
            {
                // q accumulates the row values and num counts only the rows that had a value.
                var q = 0M;
                var num = 0;
                if (!this.TestMethod)
                {
                    foreach (var detailEntry in this.DetailEntry)
                    {
                        // Rows with no value are skipped, so they do not drag the mean toward
                        // zero.
                        if (detailEntry.Angularity == null)
                        {
                            continue;
                        }
                        q += detailEntry.Angularity.Value;
                        num++;
                    }
                }
                else
                {
                    foreach (var detailEntry2 in this.DetailEntry2)
                    {
                        if (detailEntry2.tSmplAll == null)
                        {
                            continue;
                        }
                        q += detailEntry2.tSmplAll.Value;
                        num++;
                    }
                }
                // An empty list, or one where every row lacks a value, clears the average instead
                // of dividing by zero.
                if (num == 0)
                {
                    this.AvgAngularity = null;
                }
                else
                {
                    // Example: values 1.2, 1.5 and 1.6 give 4.3 / 3 = 1.4333, and rounding to 1
                    // decimal gives 1.4.
                    this.AvgAngularity = DataConvert.RoundNumeric(q / num, 1);
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 增加新行
        /// </summary>
        public void AddNewRow()
        {
            // Once DETAIL_COUNT rows exist, further calls return silently.
            if (this.DetailEntry.Count >= DETAIL_COUNT) { return; }
            // TestSerial numbers rows from 1 by position, which assumes rows are only ever
            // appended.
            var num = this.DetailEntry.Count + 1;
            var detailEntry = new Test021201DetailEntry()
            {
                TestSerialID=this.TestSerialID,
                TestSerial = num,
                RefreshData = this.RefreshData
            };
            // The current average is copied in only when method A is active, matching how
            // InitDetailAvgAngularity treats this list.
            if (!this.TestMethod)
            {
                detailEntry.AvgAngularity = this.AvgAngularity;
            }
            // Attaches the parent's recalculation to the row, so changes inside the row can
            // re-average the list.
            detailEntry.AutoAvgAngularity += AutoAvgAngularity;
            this.DetailEntry.Add(detailEntry);
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// 增加新行
        /// </summary>
        public void AddNewRow2()
        {
            // Mirrors AddNewRow for the second list, with the limit set to DETAIL2_COUNT.
            if (this.DetailEntry2.Count >= DETAIL2_COUNT) { return; }
            var num = this.DetailEntry2.Count + 1;
            var detailEntry2 = new Test021201DetailEntry2()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = num,
                RefreshData = this.RefreshData
            };
            // This row receives the average only when method B is active.
            if (this.TestMethod)
            {
                detailEntry2.AvgAngularity = this.AvgAngularity;
            }
            detailEntry2.AutoAvgAngularity += AutoAvgAngularity;
            this.DetailEntry2.Add(detailEntry2);
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
        #endregion
    }
}
