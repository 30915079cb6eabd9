/*
 * Holds a loss-rate test made of detail rows, with each row's loss rate and the test's average
 * loss rate. Assigning DataList gives every row delegates bound to MyCalcs and GetAvgLoss on this
 * instance. MyCalcs derives one row's before-mass and loss rate from its fields. GetAvgLoss
 * combines the first two rows' rates into AvgLossRate, or sets OverProofInfo and clears the
 * average when they disagree.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public  class Test020401Entry:BaseEntry
    {
        public  Test020401Entry() { }


        #region Property

            public decimal? AvgLossRate
            {
                get { return _avglossrate; }
                set { _avglossrate = value; OnPropertyChanged("AvgLossRate");  }
            }

            public List<Test020401DetailEntry> DataList
            {
                get { return _datalist; }
                set
                {
                    // The assigned list must not be null because it is enumerated at once; rows
                    // added to the list afterwards receive no delegates.
                    _datalist = value;
                    foreach (Test020401DetailEntry entry in _datalist)
                    {
                        entry.myCalcs = new Test020401DetailEntry.Test020401EntryValueChanged(MyCalcs);
                        entry.myAvg = new Test020401DetailEntry.Test020401EntryAvg(GetAvgLoss);
                    }
                }
            }

            #endregion

        #region Event Fields

            private decimal? _avglossrate;
            private List<Test020401DetailEntry> _datalist;

            #endregion

        #region Methods

            /// <summary>
            ///  计算事件
            /// </summary>
            private void MyCalcs(Test020401DetailEntry entry)
            {
                if (entry.mSmpl1 != null || entry.mSmpl2 != null || entry.mSmpl3 !=null|| entry.mSmpl4 != null)
                {
                     // Null samples count as zero through Convert.ToDecimal, so one present sample
                     // is enough; e.g. 120.0, 130.0, null and 125.0 give 375.0.
                     entry.mBefore =
                         Utlity.DataConvert.RoundNumeric(
                             Convert.ToDecimal(entry.mSmpl1) + Convert.ToDecimal(entry.mSmpl2)
                             + Convert.ToDecimal(entry.mSmpl3) + Convert.ToDecimal(entry.mSmpl4),1);
                }
                else 
                {
                    entry.mBefore = null;
                }
                // The zero check prevents division by zero; e.g. mBefore 500.0 and mAfter 480.0
                // give 20*100/500 = 4.0.
                if (entry.mBefore != null && entry.mAfter !=null &&(entry.mBefore.Value !=0))
                {
                    entry.LossRate = 
                        Utlity.DataConvert.RoundNumeric(
                          ((entry.mBefore.Value-entry.mAfter.Value)*100/entry.mBefore.Value),1);
                }
                else
                {
                    entry.LossRate = null;
                }
                
            }

            /// <summary>
            /// 获取均值
            /// </summary>
            private void GetAvgLoss()
            {
                // Cleared first so that a message from an earlier out-of-range pair does not
                // linger.
                OverProofInfo = "";
                // Only rows 0 and 1 are read, so DataList must hold at least two rows.
                decimal? obj1 = _datalist[0].LossRate;
                decimal? obj2 = _datalist[1].LossRate;
                if (obj1 != null)
                {
                    if (obj2 != null)
                    {
                        // A gap above 2 rejects the pair, e.g. 3.1 and 5.4 (gap 2.3); 3.2 and 4.0
                        // pass and average to 3.6.
                        if (Math.Abs(obj1.Value - obj2.Value) > 2)
                        {
                            OverProofInfo = "两次结果差值>2%，请重新试验！";
                            AvgLossRate = null;
                        }
                        else
                            AvgLossRate = Utlity.DataConvert.RoundNumeric((obj1.Value + obj2.Value) / 2, 1);
                    }
                    else 
                    {
                        // With one rate missing, the other is taken unrounded as the average.
                        AvgLossRate = obj1;
                    }
                }
                else
                {
                    if (obj2 != null)
                    {
                        AvgLossRate = obj2;
                    }
                    else AvgLossRate = null;
                }
            }

            #endregion
    }
}
