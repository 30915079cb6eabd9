/*
 * Turns up to three Duct readings into one averaged Duct value and shows it as text. A change of
 * PDuct1, PDuct2 or PDuct3 runs AutoDuct through OnValueChangedCals. AutoDuct averages the
 * readings present and, only when all three exist, rejects the set if the spread is too wide for
 * the average, clearing PDuct and setting OverProofInfo. PDuctString formats PDuct and, while
 * PIsDuctDisp100 is true, shows values over 100 as ">100". RefreshData runs on every call of
 * OnValueChangedCals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable()]
    public class Test081601DetailEntry2 : BaseEntry
    {
        private const string AVG_MSG2 = "延度试验结果超差，请重新试验！";

        [field: NonSerialized]
        public event Test081601EntrySetStr SetMsg;

        public string SpecCode { get; set; }
        public decimal? T { get; set; }
        public decimal? KeepWarmTime { get; set; }
        public decimal? TensSpeed { get; set; }
        public decimal? Duct1 { get; set; }
        public decimal? Duct2 { get; set; }
        public decimal? Duct3 { get; set; }
        public decimal? Duct { get; set; }
        /// <summary>
        /// Defaults to true, so a new row shows values over 100 as "&gt;100" until the flag is
        /// turned off.
        /// </summary>
        public bool IsDuctDisp100 { get; set; } = true;

        /// <summary>
        /// Neither delegate is serialized, so both are null after deserialization until reassigned;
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
        /// PSpecCode, PT, PKeepWarmTime and PTensSpeed only store their values and raise no change,
        /// so editing them recalculates and redraws nothing.
        /// </summary>
        public decimal? PT
        {
            get { return T; }
            set
            {
                T = value;
            }
        }

        public decimal? PKeepWarmTime
        {
            get { return KeepWarmTime; }
            set
            {
                KeepWarmTime = value;
            }
        }

        public decimal? PTensSpeed
        {
            get { return TensSpeed; }
            set
            {
                TensSpeed = value;
            }
        }

        public decimal? PDuct1
        {
            get { return Duct1; }
            set
            {
                Duct1 = value;

                OnPropertyChanged("PDuct1");
            }
        }

        public decimal? PDuct2
        {
            get { return Duct2; }
            set
            {
                Duct2 = value;

                OnPropertyChanged("PDuct2");
            }
        }

        public decimal? PDuct3
        {
            get { return Duct3; }
            set
            {
                Duct3 = value;

                OnPropertyChanged("PDuct3");
            }
        }

        public decimal? PDuct
        {
            get { return Duct; }
            set
            {
                Duct = value;

                OnPropertyChanged("PDuct");
            }
        }

        /// <summary>
        /// Computed on each read from PDuct and PIsDuctDisp100; it raises no change of its own, and
        /// an empty PDuct gives an empty string.
        /// </summary>
        public string PDuctString
        {
            get
            {
                if (PDuct == null)
                    return string.Empty;

                return GetDuctString(PDuct.Value, this.PIsDuctDisp100);
            }
        }

        public bool PIsDuctDisp100
        {
            get { return IsDuctDisp100; }
            set
            {
                IsDuctDisp100 = value;

                OnPropertyChanged("PIsDuctDisp100");
            }
        }

        private string _overProofInfo;

        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;

                // Calls OnValueChangedCals directly, so every assignment, including the reset at
                // the start of AutoDuct, passes the text to SetMsg and triggers RefreshData.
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

                if (propertyName == "PDuct1" || propertyName == "PDuct2" || propertyName == "PDuct3")
                {
                    AutoDuct();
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

        private void AutoDuct()
        {
            // Cleared first so an earlier out-of-tolerance message does not outlive the new
            // result.
            OverProofInfo = string.Empty;

            List<decimal> list = new List<decimal>();
            if (PDuct1 != null) list.Add(PDuct1.Value);
            if (PDuct2 != null) list.Add(PDuct2.Value);
            if (PDuct3 != null) list.Add(PDuct3.Value);

            if (list.Count == 0)
            {
                PDuct = null;
            }
            else
            {
                // Rounded to a whole number, e.g. readings 45, 50 and 56 average 50.33, which
                // becomes 50 before the spread check.
                decimal? avg = DataConvert.RoundNumeric(list.Sum() / (decimal)list.Count, 0);

                if (avg == null)
                {
                    PDuct = null;
                }
                else
                {
                    // One or two readings are averaged and accepted without a spread check.
                    if (list.Count == 3)
                    {
                        decimal diff = list.Max() - list.Min();

                        if (GetIsOverDiff(avg.Value, diff))
                        {
                            PDuct = null;

                            OverProofInfo = AVG_MSG2;
                        }
                        else
                        {
                            PDuct = avg;
                        }
                    }
                    else
                    {
                        PDuct = avg;
                    }
                }
            }
        }

        /// <summary>
        /// A value of 100 or less prints as is; above 100 it prints "&gt;100" when the flag is true
        /// and as is otherwise, e.g. 120 gives "&gt;100" or "120".
        /// </summary>
        private Func<decimal, bool, string> GetDuctString = (value, is100) =>
        {
            return value <= 100 ? value.ToString() : is100 ? ">100" : value.ToString();
        };

        /// <summary>
        /// Averages of 100 or more always pass; below 100 the spread may be at most a fifth of the
        /// average. For 45, 50 and 56 the average of 50 allows 10, but the spread is 11, so the set
        /// is rejected.
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiff = (avg, diff) =>
        {
            if (avg >= 100 || (avg < 100 && diff <= avg * 0.2m))
                return false;

            return true;
        };

        #endregion
    }
}
