/*
 * Parent record of a loss-rate test that owns up to six detail rows and derives TotalLossRate as a
 * mass-weighted mean of the rows' LossRate. AddNewRow creates each row with the parent's
 * TestSerialID and the next serial. It also subscribes SetTotalLossRate to the row's event of the
 * same name, so changes in a row update the total. AddNewRow and SetTotalLossRate both invoke
 * RefreshData afterwards when it is assigned.
 */
using System;
using System.Collections.Generic;
using Utlity;
using Test.Model;
using System.Windows.Forms;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 
    /// 表02-09-01 烧失量试验
    /// </summary>
    [Serializable]
    public class Test020901Entry : BaseEntry
    {
        /// <summary>
        /// Upper bound on the number of rows; AddNewRow returns silently once the list holds this
        /// many.
        /// </summary>
        public const int DETAIL_COUNT = 6;

        #region 字段Field
        [NonSerialized]
        public Test020901EntryRefreshData RefreshData;

        private String _testserialid;
        private Decimal? _totallossrate; 
        #endregion

        public Test020901Entry()
        {
            detailEntry = new List<Test020901DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the row list exists before the callback is
        /// stored.
        /// </summary>
        public Test020901Entry(Test020901EntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        #region 属性Property

        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        public Decimal? TotalLossRate
        {
            get
            {
                return _totallossrate;
            }
            set
            {
                _totallossrate = value;
            }
        }

        #endregion

        #region 计算属性PropertyCal

        /// <summary>
        /// Reads and writes the same _totallossrate field as TotalLossRate, exposing one value
        /// under two names.
        /// </summary>
        public Decimal? PTotalLossRate
        {
            get
            {
                return _totallossrate;
            }
            set
            {
                _totallossrate = value;
            }
        }
        #endregion

        private List<Test020901DetailEntry> detailEntry;
        public List<Test020901DetailEntry> DetailEntry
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

        /// <summary>
        /// Weights each row's LossRate by its mBefroe. Example: rows (10, 2.0) and (30, 5.0) give
        /// 20 + 150 = 170 over a mass of 40, which is 4.25 and rounds to 0 places as 4. Rows
        /// missing either value are skipped, and if no mass is counted the total is null.
        /// </summary>
        void SetTotalLossRate()
        {
            try
            {
                Decimal totalMBefroe = 0;
                Decimal totalResult = 0;
                foreach (Test020901DetailEntry entry in detailEntry)
                {
                    if (entry.mBefroe == null || entry.LossRate == null)
                        continue;

                    totalResult += entry.mBefroe.Value * entry.LossRate.Value;
                    totalMBefroe += entry.mBefroe.Value;
                }
                if (totalMBefroe != 0)
                {
                    TotalLossRate = DataConvert.RoundNumeric(totalResult / totalMBefroe, 0);
                }
                else
                {
                    TotalLossRate = null;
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

        public  void AddNewRow()
        {
            if (detailEntry.Count >= DETAIL_COUNT)
                return;
            // The serial follows the current row count, so rows added in turn are numbered 1, 2, 3
            // and so on.
            int newRowind = DetailEntry.Count + 1;
            Test020901DetailEntry entry = new Test020901DetailEntry() { TestSerialID = this.TestSerialID, TestSerial = newRowind };
            // Without this subscription, edits in the new row would never reach TotalLossRate.
            entry.SetTotalLossRate += SetTotalLossRate;
            DetailEntry.Add(entry);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
