/*
 * Turns two Sfpt readings into one Sfpt value rounded to the nearest half. A change of PSfpt1 or
 * PSfpt2 runs AutoSfpt through OnValueChangedCals. When both readings exist, AutoSfpt rejects them
 * if their spread exceeds a limit set by the average, clearing PSfpt and setting OverProofInfo.
 * The OverProofInfo setter reenters OnValueChangedCals to pass the text to SetMsg, and RefreshData
 * runs on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable()]
    public class Test081601DetailEntry3 : BaseEntry
    {
        private const string AVG_MSG3 = "软化点试验结果超差，请重新试验！";

        [field: NonSerialized]
        public event Test081601EntrySetStr SetMsg;

        public string SpecCode { get; set; }
        public decimal? T { get; set; }
        public string HeatMedium { get; set; }
        public decimal? HeatSpeed { get; set; }
        public decimal? Sfpt1 { get; set; }
        public decimal? Sfpt2 { get; set; }
        public decimal? Sfpt { get; set; }

        /// <summary>
        /// Not serialized, so both delegates are null after deserialization until reassigned;
        /// RefreshData is null-checked before use.
        /// </summary>
        [NonSerialized] public Test081601EntryRefreshData RefreshData; //重绘

        [NonSerialized] public Test081601EntryShowAvgMessage RefreshMsg;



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

        /// <summary>
        /// PSpecCode, PT, PHeatMedium and PHeatSpeed just store values without notifying, so
        /// editing them triggers no recalculation.
        /// </summary>
        public decimal? PT
        {
            get { return T; }
            set
            {
                T = value;
            }
        }

        public string PHeatMedium
        {
            get { return HeatMedium; }
            set
            {
                HeatMedium = value;
            }
        }

        public decimal? PHeatSpeed
        {
            get { return HeatSpeed; }
            set
            {
                HeatSpeed = value;
            }
        }

        public decimal? PSfpt1
        {
            get { return Sfpt1; }
            set
            {
                Sfpt1 = value;

                OnPropertyChanged("PSfpt1");
            }
        }

        public decimal? PSfpt2
        {
            get { return Sfpt2; }
            set
            {
                Sfpt2 = value;

                OnPropertyChanged("PSfpt2");
            }
        }

        /// <summary>
        /// Unlike the reading setters, this one does not notify, so the computed Sfpt raises no
        /// change; the redraw comes from RefreshData at the end of OnValueChangedCals.
        /// </summary>
        public decimal? PSfpt
        {
            get { return Sfpt; }
            set
            {
                Sfpt = value;
            }
        }

        private string _overProofInfo;

        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                // Because this calls OnValueChangedCals directly, even the reset to empty reaches
                // SetMsg and RefreshData.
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

                if (propertyName == "PSfpt1" || propertyName == "PSfpt2")
                {
                    AutoSfpt();
                }

                if (propertyName == "OverProofInfo")
                {
                    if (SetMsg != null)
                        SetMsg(OverProofInfo);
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

        #endregion


        //============================= 方法 ==============================//

        #region  方法

        private void AutoSfpt()
        {
            // Cleared first so a message from an earlier check does not outlive the new result.
            OverProofInfo = string.Empty;

            List<decimal> list = new List<decimal>();
            if (PSfpt1 != null) list.Add(PSfpt1.Value);
            if (PSfpt2 != null) list.Add(PSfpt2.Value);

            if (list.Count == 0)
            {
                PSfpt = null;
            }
            else
            {
                // Doubling, rounding to a whole number and halving gives the nearest 0.5: readings
                // 48.3 and 48.9 average 48.6, doubled to 97.2, rounded to 97 and halved to 48.5.
                decimal? avg = DataConvert.RoundNumeric(list.Sum() / (decimal)list.Count * 2m, 0) / 2m;

                if (avg == null)
                {
                    PSfpt = null;
                }
                else
                {
                    // A single reading is accepted after rounding, without a spread check.
                    if (list.Count == 2)
                    {
                        decimal diff = list.Max() - list.Min();

                        if (GetIsOverDiff(avg.Value, diff))
                        {
                            PSfpt = null;

                            OverProofInfo = AVG_MSG3;
                        }
                        else
                        {
                            PSfpt = avg;
                        }
                    }
                    else
                    {
                        PSfpt = avg;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when out of tolerance: below 80 the two readings may differ by at most 1,
        /// and at 80 or above by at most 2. For 48.3 and 48.9 the spread of 0.6 is within 1, so
        /// 48.5 is kept.
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiff = (avg, diff) =>
        {
            if ((avg < 80 && diff <= 1) ||
                (avg >= 80 && diff <= 2))
                return false;

            return true;
        };

        #endregion
    }
}
