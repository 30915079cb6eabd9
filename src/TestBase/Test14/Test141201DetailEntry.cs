/*
 * Holds one row of a two-trial measurement. For each trial the usage is (mTotal − mRece) /
 * ReceArea rounded to one decimal, the two usages are averaged, and the average is withheld when
 * the trials differ by more than ten percent of it. Each setter stores its value and calls
 * OnValueChangedCals directly rather than OnPropertyChanged, so the recalculation runs whether or
 * not a view is bound, and these setters raise no PropertyChanged event. Changing any of the six
 * input properties recomputes Usage1, Usage2 and AvgUsage, and the result of the disagreement
 * check goes out through the SetMsg delegate.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test141201DetailEntry : BaseEntry
    {
        /// <summary>
        /// Passed to SetMsg when the two trials disagree; string.Empty is passed instead to clear
        /// the message once they agree.
        /// </summary>
        private const string AvgMessage = "两次试验结果超差，请重新试验";
        /// <summary>
        /// NonSerialized, so a clone comes back without it; while it is null the disagreement check
        /// is skipped and AvgUsage keeps the plain average.
        /// </summary>
        [NonSerialized]
        public Test141201EntryShowAvgMessage SetMsg;


        private int? _testserial;
        private string _stake;
        private string _position;
        private decimal? _recearea1;
        private decimal? _mrece1;
        private decimal? _mtotal1;
        private decimal? _usage1;
        private decimal? _recearea2;
        private decimal? _mrece2;
        private decimal? _mtotal2;
        private decimal? _usage2;
        private decimal? _avgusage;

        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnValueChangedCals("TestSerial");
            }
        }
        public string Stake
        {
            get { return _stake; }
            set
            {
                _stake = value;
                OnValueChangedCals("Stake");
            }
        }
        public string Position
        {
            get { return _position; }
            set
            {
                _position = value;
                OnValueChangedCals("Position");
            }
        }
        public decimal? ReceArea1
        {
            get { return _recearea1; }
            set
            {
                _recearea1 = value;
                OnValueChangedCals("ReceArea1");
            }
        }
        public decimal? mRece1
        {
            get { return _mrece1; }
            set
            {
                _mrece1 = value;
                OnValueChangedCals("mRece1");
            }
        }
        public decimal? mTotal1
        {
            get { return _mtotal1; }
            set
            {
                _mtotal1 = value;
                OnValueChangedCals("mTotal1");
            }
        }
        public decimal? Usage1
        {
            get { return _usage1; }
            set
            {
                _usage1 = value;
                OnValueChangedCals("Usage1");
            }
        }
        public decimal? ReceArea2
        {
            get { return _recearea2; }
            set
            {
                _recearea2 = value;
                OnValueChangedCals("ReceArea2");
            }
        }
        public decimal? mRece2
        {
            get { return _mrece2; }
            set
            {
                _mrece2 = value;
                OnValueChangedCals("mRece2");
            }
        }
        public decimal? mTotal2
        {
            get { return _mtotal2; }
            set
            {
                _mtotal2 = value;
                OnValueChangedCals("mTotal2");
            }
        }
        public decimal? Usage2
        {
            get { return _usage2; }
            set
            {
                _usage2 = value;
                OnValueChangedCals("Usage2");
            }
        }
        public decimal? AvgUsage
        {
            get { return _avgusage; }
            set
            {
                _avgusage = value;
                OnValueChangedCals("AvgUsage");
            }
        }
        /// <summary>
        /// Writing Usage1, Usage2 and AvgUsage calls back into this method with their names, which
        /// match no case, so the recalculation does not recurse.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            switch (propertyName)
            {
                case "mTotal1":
                case "mRece1":
                case "ReceArea1":
                case "mTotal2":
                case "mRece2":
                case "ReceArea2":
                    // A missing input or a zero area sets Usage1 to null instead of dividing by
                    // zero. For example, mTotal1 150, mRece1 100 and ReceArea1 0.5 give 100.0.
                    if (mTotal1 != null && mRece1 != null && ReceArea1 != null && ReceArea1 != 0)
                    {
                        Usage1 = DataConvert.RoundNumeric((mTotal1.Value - mRece1.Value) / ReceArea1.Value, 1);
                    }
                    else
                    {
                        Usage1 = null;
                    }
                    if (mTotal2 != null && mRece2 != null && ReceArea2 != null && ReceArea2 != 0)
                    {
                        Usage2 = DataConvert.RoundNumeric((mTotal2.Value - mRece2.Value) / ReceArea2.Value, 1);
                    }
                    else
                    {
                        Usage2 = null;
                    }
                    // With only one trial present the average is that trial's usage; with neither
                    // present it is null.
                    AvgUsage = GetAvg(Usage1, Usage2, 1);
                    if (SetMsg != null)
                    {
                        // For example, 100.0 and 110.0 average 105.0; the gap of 10 is not above
                        // 10.5, so the message is cleared. With 100.0 and 120.0 the average is
                        // 110.0 and the gap of 20 exceeds 11, so the message is sent and AvgUsage
                        // is set back to null.
                        if (IsOverFlow(Usage1, Usage2, AvgUsage))
                        {
                            SetMsg(AvgMessage);
                            AvgUsage = null;
                        }
                        else
                        {
                            SetMsg(string.Empty);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each case rounds to len decimals; the method returns null when both inputs are null.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? avg = null;
            if (exp1 != null && exp2 != null)
            {
                avg = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 == null && exp2 != null)
            {
                avg = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                avg = DataConvert.RoundNumeric(exp1.Value, len);
            }
            return avg;
        }

        private bool IsOverFlow(decimal? w1, decimal? w2, decimal? wavg)
        {
            bool flag = false;
            // The check needs both trials and an average, so a row with one trial missing never
            // reports disagreement.
            if (w1 != null && w2 != null && wavg != null)
            {
                decimal n = Math.Abs(Convert.ToDecimal(w1 - w2));
                decimal? a = wavg * 0.1m;
                if (n > a && a != null)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns true when the row holds no data. TestSerial is not checked, so a row holding
        /// only a serial number still counts as empty.
        /// </summary>
        public bool CheckIsNull()
        {
            if (!string.IsNullOrEmpty(Stake) || !string.IsNullOrEmpty(Position) || ReceArea1 != null || mRece1 != null
                || mTotal1 != null || Usage1 != null || ReceArea2 != null || mRece2 != null || mTotal2 != null
                || Usage2 != null || AvgUsage != null)
            {
                return false;
            }
            return true;
        }
    }
}
