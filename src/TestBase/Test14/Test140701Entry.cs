/*
 * Summarizes a list of detail rows. AutoAcess gathers every non-null AvgBPN20 from DetailList and
 * derives AvgValue, S and Cv through the TestCalculate helpers, clearing all three when no row has
 * a value.
 */
using System;
using System.Collections.Generic;
namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140701Entry : BaseEntry
    {
        #region Property

        private decimal? _avgvalue;
        public decimal? AvgValue
        {
            set { _avgvalue = value; OnPropertyChanged("AvgValue"); }
            get { return _avgvalue; }
        }

        private decimal? _s;
        public decimal? S
        {
            get { return _s; }
            set { _s = value; OnPropertyChanged("S"); }
        }

        private decimal? _cv;
        public decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; OnPropertyChanged("Cv"); }
        }

        private List<Test140701DetailEntry> detailList;
        public List<Test140701DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        #endregion
        /// <summary>
        /// DetailList must be assigned before this runs, because a null list throws when its Count
        /// is read.
        /// </summary>
        public void AutoAcess()
        {
            List<decimal> list = new List<decimal>();
            for (int i = 0; i < DetailList.Count; i++)
            {
                if (DetailList[i].AvgBPN20 != null)
                {
                    list.Add(Convert.ToDecimal(DetailList[i].AvgBPN20));
                }
            }
            if (list.Count == 0)
            {
                this.AvgValue = null;
                this.S = null;
                this.Cv = null;
            }
            else
            {
                // AvgValue is passed to RoundNumeric with 0 places, while S and Cv use 2.
                this.AvgValue = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(Utlity.TestCalculate.AutoAvg(list)), 0);
                decimal? s = Utlity.TestCalculate.AutoS(list);
                this.S = (s != null && this.AvgValue != null) ? Utlity.DataConvert.RoundNumeric(s.Value, 2) : (decimal?)null;
                decimal? cv = Utlity.TestCalculate.AutoCv(list);
                // Cv is set only when S is non-null, so S has to be computed first. A null S
                // leaves Cv null even if AutoCv returned a value.
                this.Cv = (cv != null && this.S != null) ? Utlity.DataConvert.RoundNumeric(cv.Value, 2) : (decimal?)null;
            }
        }
    }
}
