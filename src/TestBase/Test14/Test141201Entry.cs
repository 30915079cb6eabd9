/*
 * Holds the impact count and speed of an impact test, each raising OnPropertyChanged when set,
 * together with the detail rows. The SetMsg callback of each row is pointed at this entry, so a
 * row can write OverProofInfo.
 */
using System;
using System.Collections.Generic;
namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 交通安全设施冲击荷载试验
    /// </summary>
    [Serializable]
    public class Test141201Entry : BaseEntry
    {
        private int? _carstalls;
        /// <summary>
        /// 冲击次数
        /// </summary>
        public int? CarStalls
        {
            get { return _carstalls; }
            set { _carstalls = value; OnPropertyChanged("CarStalls"); }
        }
        private decimal? _carspeed;
        /// <summary>
        /// 冲击速度
        /// </summary>
        public decimal? CarSpeed
        {
            get { return _carspeed; }
            set { _carspeed = value; OnPropertyChanged("CarSpeed"); }
        }

        private List<Test141201DetailEntry> detailList;
        /// <summary>
        /// 细节
        /// </summary>
        public List<Test141201DetailEntry> DetailList
        {
            get { return detailList; }
            set
            {
                // The assigned list must not be null, since the loop walks it; rows that already
                // have a SetMsg keep it.
                detailList = value;
                foreach (var b in detailList)
                {
                    if (b.SetMsg == null)
                    {
                        b.SetMsg = SetMsg;
                    }
                }
            }
        }

        public void SetMsg(string value)
        {
            // Stores the message in the inherited OverProofInfo.
            this.OverProofInfo = value;
        }
    }
}
