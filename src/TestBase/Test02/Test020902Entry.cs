/*
 * Computes a total loss-on-ignition rate for one sample from at most four detail rows. AddNewRow
 * creates each Test020902DetailEntry with the sample's TestSerialID and a 1-based TestSerial. It
 * subscribes SetTotalLossRate to the row's SetTotalLossRate delegate, so a row can trigger a
 * recomputation over all rows. The total is the LossRate mean weighted by each row's mBefroe.
 * After a recomputation or an added row, the optional RefreshData callback is invoked.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 烧失量试验-明细列表
    /// </summary>
    [Serializable]
    public class Test020902Entry : BaseEntry
    {
        /// <summary>
        /// AddNewRow adds rows until the list holds this many.
        /// </summary>
        public const int DETAIL_COUNT = 4;

        /// <summary>
        /// Optional callback, not serialized, through which the owner learns that rows or the total
        /// changed; both calls to it check for null first.
        /// </summary>
        [NonSerialized()]
        public Test020902EntryRefreshData RefreshData;

        #region 属性

        /// <summary>
        /// 试样编号
        /// </summary>
        private string _testserialid;

        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }

        /// <summary>
        /// 总烧失量
        /// </summary>
        private decimal? _totallossrate;

        public decimal? TotalLossRate
        {
            get { return this._totallossrate; }
            set { this._totallossrate = value; }
        }

        #region 键值对属性
        /// <summary>
        /// 总烧失量
        /// </summary>
        public decimal? PTotalLossRate
        {
            // Shares _totallossrate with TotalLossRate, so writing either property changes both.
            get { return this._totallossrate; }
            set { this._totallossrate = value; }
        }
        #endregion

        #endregion

        #region 集合

        private List<Test020902DetailEntry> detailEntry;

        public List<Test020902DetailEntry> DetailEntry
        {
            get { return this.detailEntry; }
            set { this.detailEntry = value; }
        }

        #endregion

        public Test020902Entry()
        {
            detailEntry = new List<Test020902DetailEntry>();
        }

        public Test020902Entry(Test020902EntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        /// <summary>
        /// 设置总烧失量
        /// </summary>
        private void SetTotalLossRate()
        {
            try
            {

                // Rows missing either mBefroe or LossRate are skipped, so they affect neither the
                // weighted sum nor the weight total.
                decimal lossratemulti = 0;
                decimal befroesum = 0;
                foreach (var re in detailEntry)
                {
                    if (!re.mBefroe.HasValue || !re.LossRate.HasValue)
                    {
                        continue;
                    }

                    lossratemulti += re.mBefroe.Value * re.LossRate.Value;
                    befroesum += re.mBefroe.Value;
                }

                if (befroesum != 0)
                {
                    // Worked example: rows (mBefroe 1.0, LossRate 4) and (3.0, 8) give (4 + 24) /
                    // 4 = 7, which is then passed to RoundNumeric with 0 as its second argument.
                    TotalLossRate = DataConvert.RoundNumeric(lossratemulti / befroesum, 0);
                }
                else
                {
                    // With no usable rows, or masses summing to zero, the total is cleared instead
                    // of dividing by zero.
                    TotalLossRate = null;
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message +
                             "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            if (detailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }

            // Serial numbers follow the current count, so the first row gets 1 and the fourth gets
            // 4.
            int testserial = DetailEntry.Count + 1;
            Test020902DetailEntry t902 = new Test020902DetailEntry()
            {
                TestSerialID = TestSerialID,
                TestSerial = testserial
            };
            // Wiring each row to this method lets an edit in one row recompute the total across
            // every row.
            t902.SetTotalLossRate += SetTotalLossRate;
            DetailEntry.Add(t902);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
