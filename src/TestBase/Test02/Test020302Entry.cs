/*
 * Holds the grain-size rows of a test and keeps Crush equal to the rounded largest row value. Rows
 * made by AddNewRow are capped at four, and each row's AutoMax event is wired back to this entry.
 * A row change therefore recomputes Crush and then asks the view to refresh through RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test02
{
    #region /* 2.3.2 针片状颗粒含量试验-粒径子表实体 */   
    
    [Serializable]
    public class Test020302Entry : BaseEntry
    {
        //所属编号，去head里面的试验编号
        private string _testserialid;
        //针片状颗粒含量
        private decimal? _crush;
        //颗粒子表
        private List<Test020302DetailEntry> detailEntry;

        public const int DETAIL1_COUNT = 4;

        public Test020302Entry()
        {
            detailEntry = new List<Test020302DetailEntry>();
        }

        public Test020302Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }
    
        /// <summary>
        /// 所属编号，去head里面的试验编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
    
        /// <summary>
        /// 针片状颗粒含量
        /// </summary>
        public decimal? Crush
        {
            get { return _crush; }
            set { _crush = value; }
        }

        public List<Test020302DetailEntry> DetailEntry
        {
            get {return detailEntry;}
            set {detailEntry = value;}
        }

        /// <summary>
        /// 自动计算最大值
        /// </summary>
        private void AutoMax()
        {
            // Takes the maximum of the rows' PAvgCrush and skips rows without a value; no average
            // is taken, whatever the variable name says. Rows of 12.4 and 15.6 give 15.6, which is
            // then passed to RoundNumeric with zero decimals.
            List<decimal?> list = DetailEntry.Select(o => o.PAvgCrush).Where(o => o.HasValue).ToList();

            if (list.Count == 0)
            {
                Crush = null;
            }
            else
            {
                decimal? avg = list.Max();
                Crush = DataConvert.RoundNumeric(avg.Value, 0);
            }

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 行增加颗粒级别
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL1_COUNT)
            {
                return;
            }
            // DgrainSerial is the position the new row takes, 1 to 4. Rows put in through the
            // DetailEntry setter get no AutoMax hookup.
            Test020302DetailEntry newEntry = new Test020302DetailEntry() { RefreshData = RefreshData, DgrainSerial = DetailEntry.Count + 1 };
            newEntry.AutoMax += AutoMax;
            DetailEntry.Add(newEntry);
            
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }

    #endregion
}
