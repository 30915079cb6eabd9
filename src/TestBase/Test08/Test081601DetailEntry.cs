/*
 * Turns up to three Pene readings into one averaged Pene value. A change of PPene1, PPene2 or
 * PPene3 reaches OnValueChangedCals, which runs AutoPene. AutoPene averages the readings present
 * and, only when all three exist, checks their spread against a band tolerance chosen by the
 * average. A failed check clears PPene and sets OverProofInfo, whose setter reenters
 * OnValueChangedCals to pass the text to SetMsg. Changes to PT or PPene call AuotEquation, and
 * RefreshData runs on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable()]
    public class Test081601DetailEntry : BaseEntry
    {
        private const string AVG_MSG1 = "针入度试验结果超差，请重新试验！";

        /// <summary>
        /// Subscribers are kept out of the serialized copy; after deserialization the event has
        /// none, and the null check skips it.
        /// </summary>
        [field: NonSerialized]
        public event Test081601EntrySetStr SetMsg;

        public string SpecCode { get; set; }
        public decimal? T { get; set; }
        public decimal? TestLoad { get; set; }
        public decimal? TestTime { get; set; }
        public decimal? Pene1 { get; set; }
        public decimal? Pene2 { get; set; }
        public decimal? Pene3 { get; set; }
        public decimal? Pene { get; set; }

        /// <summary>
        /// These delegate fields are not serialized either, so after deserialization they are null
        /// until reassigned, and the null checks skip them.
        /// </summary>
        [NonSerialized] public Test081601EntryRefreshData RefreshData; //重绘

        [NonSerialized] public Test081601EntryShowAvgMessage RefreshMsg;

        [NonSerialized] public Test081601EntryAuotEquation AuotEquation; //刷新折线图数据



        //=========================== 属性 ============================//

        #region  属性

        public string PSpecCode
        {
            get { return SpecCode; }
            set 
            { 
                SpecCode = value;
            }
        }

        public decimal? PT
        {
            get { return T; }
            set
            {
                T = value;

                OnPropertyChanged("PT");
            }
        }

        /// <summary>
        /// Like PSpecCode above and PTestTime below, this setter does not notify, so changing it
        /// triggers no recalculation, equation update or redraw.
        /// </summary>
        public decimal? PTestLoad
        {
            get { return TestLoad; }
            set
            {
                TestLoad = value; 
            }
        }

        public decimal? PTestTime
        {
            get { return TestTime; }
            set
            {
                TestTime = value;
            }
        }

        public decimal? PPene1
        {
            get { return Pene1; }
            set
            {
                Pene1 = value;

                OnPropertyChanged("PPene1");
            }
        }

        public decimal? PPene2
        {
            get { return Pene2; }
            set
            {
                Pene2 = value;

                OnPropertyChanged("PPene2");
            }
        }

        public decimal? PPene3
        {
            get { return Pene3; }
            set
            {
                Pene3 = value;

                OnPropertyChanged("PPene3");
            }
        }

        public decimal? PPene
        {
            get { return Pene; }
            set
            {
                Pene = value;

                OnPropertyChanged("PPene");
            }
        }

        private string _overProofInfo;

        /// <summary>
        /// The setter calls OnValueChangedCals directly rather than OnPropertyChanged, so every
        /// assignment, including the reset to empty, reaches SetMsg and RefreshData.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;

                OnValueChangedCals("OverProofInfo");
            }
        }

        #endregion



        //============================ 重写函数 ==============================//

        #region  重写函数

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PPene1" || propertyName == "PPene2" || propertyName == "PPene3")
                {
                    AutoPene();
                }

                if (propertyName == "PT" || propertyName == "PPene")
                {
                    if (AuotEquation != null)
                        AuotEquation();
                }

                if (propertyName == "OverProofInfo")
                {
                    if (SetMsg != null)
                        SetMsg(OverProofInfo);
                }

                // Runs for every name, so a reading change redraws at least twice: once from the
                // OverProofInfo reset in AutoPene and once here.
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

        #endregion


        //============================= 方法 ==============================//

        #region  方法

        private void AutoPene()
        {
            // Cleared first so a message from an earlier check does not outlive a new computation.
            OverProofInfo = string.Empty;

            List<decimal> list = new List<decimal>();
            if (PPene1 != null) list.Add(PPene1.Value);
            if (PPene2 != null) list.Add(PPene2.Value);
            if (PPene3 != null) list.Add(PPene3.Value);

            if (list.Count == 0)
            {
                PPene = null;
            }
            else
            {
                // The readings present are averaged and rounded to a whole number, e.g. 85, 87 and
                // 88 give 260 / 3 = 86.67, rounded to 87.
                decimal? avg = DataConvert.RoundNumeric(list.Sum() / (decimal)list.Count, 0);

                if (avg == null)
                {
                    PPene = null;
                }
                else
                {
                    // With one or two readings the average is accepted without a spread check.
                    if (list.Count == 3)
                    {
                        // For 85, 87 and 88 the spread is 3; an average of 87 falls in the 50 to
                        // 149 band, which allows 4, so 87 is kept.
                        decimal diff = list.Max() - list.Min();

                        if (GetIsOverDiff(avg.Value, diff))
                        {
                            // PPene is cleared before the message is set, so a rejected set never
                            // leaves an old average in place.
                            PPene = null;

                            OverProofInfo = AVG_MSG1;
                        }
                        else
                        {
                            PPene = avg;
                        }
                    }
                    else
                    {
                        PPene = avg;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when out of tolerance. Averages above 500 or below 0 always fail; within 0
        /// to 500 the allowed spread is 2, 4, 12 or 20 as the average rises through the bands.
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiff = (avg, diff) =>
        {
            if (avg > 500m || avg < 0)
            {
                return true;
            }

            if ((0m <= avg && avg <= 49m && diff <= 2m) ||
                (50m <= avg && avg <= 149m && diff <= 4m) ||
                (150m <= avg && avg <= 249m && diff <= 12m) ||
                (250m <= avg && avg <= 500m && diff <= 20m))
                return false;

            return true;
        };

        #endregion
    }
}
