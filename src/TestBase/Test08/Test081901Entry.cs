/*
 * Holds a viscosity test record with a list of detail rows and a rounded average viscosity.
 * Assigning ViscList hands SetAvg to each row as its GetAvg delegate, so a row reporting "Visc"
 * makes SetAvg average the Visc values of the first two rows. If those two differ by more than 4%
 * of the average, AvgVisc is cleared and OverProofInfo gets AvgMessage; otherwise the message is
 * set to empty.
 */
using System;
using System.Collections.Generic;
using Utlity;
using System.Windows.Forms;

namespace Entry.TestBase.Test08
{
    [Serializable]  //支持就是序列化
    public class Test081901Entry : BaseEntry
    {
       
        /// <summary>
        /// Shown through OverProofInfo when IsOverDiff reports a difference above 4% of the
        /// average.
        /// </summary>
        const string AvgMessage = "两次试验结果差值＞平均值的4%，请重新试验！";

        /// <summary>
        /// 粘度平均
        /// </summary>
        private Nullable<decimal> _avgvisc;
        public Nullable<decimal> AvgVisc
        {
            get
            {
                return _avgvisc;
            }
            set
            {
                _avgvisc = value;
                OnPropertyChanged("AvgVisc");
            }
        }

        /// <summary>
        /// Upload and Download are plain counters with no change notification.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
            }
        }

        private int _download = 0;
        public int Download
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
            }
        }

        #region 详细

        public Test081901Entry()
        {
            // The list starts empty and unwired, so rows must be assigned through ViscList to get
            // the SetAvg callback.
            viscList = new List<Test081901DetailEntry>();
        }

        List<Test081901DetailEntry> viscList;

        /// <summary>
        /// 详细信息
        /// </summary>
        public List<Test081901DetailEntry> ViscList
        {
            get { return viscList; }
            set 
            {
                viscList = value;
                //委托至所有temperList实体
                foreach (var item in viscList)
                {
                    // Only rows in the list at assignment get the callback, so rows added to it
                    // later never trigger SetAvg.
                    item.GetAvg = SetAvg;
                }
            }
        }
        #endregion

        /// <summary>
        /// 嵌入委托
        /// </summary>
        public void SetAvg(string PropertyName)
        {
            if (PropertyName == "Visc")
            {

                // At least two rows must exist, or indexing throws; any rows after the second are
                // ignored.
                Nullable<decimal> e1 = viscList[0].Visc;
                Nullable<decimal> e2 = viscList[1].Visc;
                // len 0 rounds to a whole number, e.g. 1200 and 1261 average to 1230.5, which
                // rounds to a whole value.
                AvgVisc = GetAvg(e1, e2, 0);
                //超过范围
                if (IsOverDiff(e1, e2, AvgVisc))
                {
                    SetMsg(AvgMessage);
                    // AvgVisc is set twice in this branch, so listeners see the computed value
                    // before the null.
                    AvgVisc = null;
                }
                else
                {
                    SetMsg(string.Empty);
                }
            }
        }

        /// <summary>
        /// 获取平均值
        /// </summary>       
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private Nullable<decimal> GetAvg(Nullable<decimal> exp1, Nullable<decimal> exp2, int len)
        {
            Nullable<decimal> wret = null;
            // If both are null the result stays null, and if only one is present it is rounded and
            // returned alone.
            if (exp1 != null && exp2 != null)
            {
                wret = Utlity.DataConvert.RoundNumeric(((decimal)exp1 + (decimal)exp2) / 2, len);
            }
            else if (exp1 == null && exp2 != null)
            {
                wret = Utlity.DataConvert.RoundNumeric((decimal)exp2, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                wret = Utlity.DataConvert.RoundNumeric((decimal)exp1, len);
            }
            return wret;
        }

        /// <summary>
        /// 两次试验结果差值是否超过平均值的4%
        /// </summary>
        private bool IsOverDiff(Nullable<decimal> w1, Nullable<decimal> w2, Nullable<decimal> wavg)
        {
            bool wRet = false;
            // When either value or the average is missing the result is false, so a single reading
            // is never flagged.
            if (w1 != null && w2 != null && wavg != null)
            {
                decimal wwc = Math.Abs(Convert.ToDecimal(w1 - w2));
                // Example: with an average of 1000 the limit is 40, so a difference of exactly 40
                // passes and 41 fails.
                if (wwc > wavg * 0.04M)
                {
                    wRet = true;
                }
            }
            return wRet;
        }

        public void SetMsg(string value)
        {
            // Writes the base OverProofInfo member, which carries the message for the whole entry.
            this.OverProofInfo = value;
        }
    }
}
