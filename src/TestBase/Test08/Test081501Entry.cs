/*
 * Penetration entry that averages the Solu values of its first two detail rows. Assigning DataList
 * gives every row MyEntryCalc as its MyCalcs delegate. MyEntryCalc clears OverProofInfo and
 * recomputes AvgSolu. When both values exist and differ by more than 0.1, it also sets a retry
 * message and clears the average.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 针入度试验实体
    /// </summary>
    [Serializable]
    public class Test081501Entry : Entry.BaseEntry
    {
        private decimal? avgSolu;

        public decimal? AvgSolu
        {
            get { return avgSolu; }
            set
            {
                avgSolu = value;
                OnPropertyChanged("AvgSolu");
            }
        }

        private List<Test081501DetailEntry> datalist;
        /// <summary>
        /// 数据值集合
        /// </summary>
        public List<Entry.TestBase.Test08.Test081501DetailEntry> DataList
        {
            get { return datalist; }
            set
            {
                datalist = value;
                // Assignment replaces any delegate a row already had, so reassigning the list does
                // not stack handlers; a null list throws here.
                foreach (Test081501DetailEntry e in datalist)
                {
                    e.MyCalcs = new Test081501DetailEntry.Test081501EntryChanged(MyEntryCalc);
                }
            }
        }

        private void MyEntryCalc()
        {
            // Cleared first so that a warning from an earlier pair does not outlast a corrected
            // value.
            OverProofInfo = string.Empty;
            if (datalist.Count == 0)
            {
                return;
            }

            AvgSolu = GetAvgSolu(DataList[0].Solu, DataList[1].Solu);
            if (DataList[0].Solu != null && DataList[1].Solu != null)
            {

                decimal dv = Math.Abs(DataList[0].Solu.Value - DataList[1].Solu.Value);
                // For example, 99.50 and 99.65 differ by 0.15, which exceeds 0.1, so the computed
                // average is discarded.
                if (dv > 0.1M)
                {
                    OverProofInfo = "两次试验结果差值＞0.1%，请重新试验!";
                    AvgSolu = null;
                }
            }
        }

        private decimal? GetAvgSolu(decimal? obj1, decimal? obj2)
        {
            decimal? retValue = null;
            if (!obj1.HasValue)
            {
                if (!obj2.HasValue)
                {
                    return null;
                }
                else
                {
                    retValue = obj2;
                }
            }
            else
            {
                if (!obj2.HasValue)
                {
                    retValue = obj1;
                }
                else
                {
                    retValue = (obj1.Value + obj2.Value)/(2);
                }
            }

            if (retValue != null)
            {
                // Averages above 99 keep two places and others keep one: 99.5 and 99.6 give 99.55
                // at two places, while 98.2 and 98.5 give 98.35 rounded to one place.
                if (retValue > 99 && retValue.HasValue)
                {
                    retValue = DataConvert.RoundNumeric(retValue.Value, 2);
                }
                else
                {
                    retValue = DataConvert.RoundNumeric(retValue.Value, 1);
                }
            }
            return retValue;
        }
    }
}
