/*
 * Holds one detail row of readings taken in three rounds and derives the dependent values as
 * readings change. Every setter stores its value and then calls OnValueChangedCals with its own
 * name. Assigning either reading of a round sets that round's Davg, and that assignment re-enters
 * OnValueChangedCals, which recomputes all three StruDepth values, AvgStruDepth and
 * AvgStruDepthMemo. GetDAvg and GetAvg average whichever inputs are not null, and CheckIsNull
 * reports whether the row is entirely blank.
 */
using System;
namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140601DetailEntry : BaseEntry
    {
        #region Property

        private int? _testserial;
        public int? TestSerial
        {
            // Setters call OnValueChangedCals rather than OnPropertyChanged, so every assignment
            // passes through the derivation logic, including the assignments the recalculation
            // makes itself.
            set { _testserial = value;OnValueChangedCals("TestSerial"); }
            get { return _testserial; }
        }

        private string _stake;
        public string Stake
        {
            set { _stake = value;OnValueChangedCals("Stake"); }
            get { return _stake; }
        }

        private string _position;
        public string Position
        {
            set { _position = value;OnValueChangedCals("Position"); }
            get { return _position; }
        }

        private decimal? _d1_1st;
        public decimal? D1_1st
        {
            set { _d1_1st = value;OnValueChangedCals("D1_1st"); }
            get { return _d1_1st; }
        }

        private decimal? _d2_1st;
        public decimal? D2_1st
        {
            set { _d2_1st = value;OnValueChangedCals("D2_1st"); }
            get { return _d2_1st; }
        }

        private decimal? _davg1st;
        public decimal? Davg1st
        {
            set { _davg1st = value;OnValueChangedCals("Davg1st"); }
            get { return _davg1st; }
        }

        private decimal? _strudepth1st;
        public decimal? StruDepth1st
        {
            set { _strudepth1st = value;OnValueChangedCals("StruDepth1st"); }
            get { return _strudepth1st; }
        }

        private decimal? _d1_2nd;
        public decimal? D1_2nd
        {
            set { _d1_2nd = value;OnValueChangedCals("D1_2nd"); }
            get { return _d1_2nd; }
        }

        private decimal? _d2_2nd;
        public decimal? D2_2nd
        {
            set { _d2_2nd = value;OnValueChangedCals("D2_2nd"); }
            get { return _d2_2nd; }
        }

        private decimal? _davg2nd;
        public decimal? Davg2nd
        {
            set { _davg2nd = value;OnValueChangedCals("Davg2nd"); }
            get { return _davg2nd; }
        }

        private decimal? _strudepth2nd;
        public decimal? StruDepth2nd
        {
            set { _strudepth2nd = value;OnValueChangedCals("StruDepth2nd"); }
            get { return _strudepth2nd; }
        }

        private decimal? _d1_3rd;
        public decimal? D1_3rd
        {
            set { _d1_3rd = value;OnValueChangedCals("D1_3rd"); }
            get { return _d1_3rd; }
        }

        private decimal? _d2_3rd;
        public decimal? D2_3rd
        {
            set { _d2_3rd = value;OnValueChangedCals("D2_3rd"); }
            get { return _d2_3rd; }
        }

        private decimal? _davg3rd;
        public decimal? Davg3rd
        {
            set { _davg3rd = value;OnValueChangedCals("Davg3rd"); }
            get { return _davg3rd; }
        }

        private string _avgstrudepthmemo;
        public string AvgStruDepthMemo
        {
            set { _avgstrudepthmemo = value;OnValueChangedCals("AvgStruDepthMemo"); }
            get { return _avgstrudepthmemo; }
        }

        private decimal? _strudepth3rd;
        public decimal? StruDepth3rd
        {
            set { _strudepth3rd = value;OnValueChangedCals("StruDepth3rd"); }
            get { return _strudepth3rd; }
        }

        private decimal? _avgstrudepth;
        public decimal? AvgStruDepth
        {
            set { _avgstrudepth = value; OnValueChangedCals("AvgStruDepth"); }
            get { return _avgstrudepth; }
        }
        #endregion
          /// <summary>
        /// 自动计算方法
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs first for every name. Each assignment in the branches below
            // calls this method again with the assigned property's name.
            base.OnValueChangedCals(propertyName);
            // A change to either reading of a round recomputes only that round's Davg. Setting it
            // re-enters this method and reaches the depth branch below.
            if (propertyName == "D1_1st" || propertyName == "D2_1st")
            {
                this.Davg1st = this.GetDAvg(this.D1_1st, this.D2_1st, 1);
            }
            if (propertyName == "D1_2nd" || propertyName == "D2_2nd")
            {
                this.Davg2nd = this.GetDAvg(this.D1_2nd, this.D2_2nd, 1);
            }
            if (propertyName == "D1_3rd" || propertyName == "D2_3rd")
            {
                this.Davg3rd = this.GetDAvg(this.D1_3rd, this.D2_3rd, 1);
            }
            // Any Davg change recomputes all three depths and the overall average. The StruDepth,
            // AvgStruDepth and AvgStruDepthMemo setters also re-enter this method, but their names
            // match no branch, so the recursion ends there.
            if (propertyName == "Davg1st" || propertyName == "Davg2nd" || propertyName == "Davg3rd")
            {
                // A null or zero Davg gives a null depth and keeps the division away from zero.
                // Example: Davg1st = 40 gives 31831 / (40 × 40) = 19.894375, which is passed to
                // RoundNumeric with 2.
                this.StruDepth1st = this.Davg1st != null && this.Davg1st != 0 ? Utlity.DataConvert.RoundNumeric(31831m / (this.Davg1st.Value * this.Davg1st.Value), 2) : (decimal?)null;
                this.StruDepth2nd = this.Davg2nd != null && this.Davg2nd != 0 ? Utlity.DataConvert.RoundNumeric(31831m / (this.Davg2nd.Value * this.Davg2nd.Value), 2) : (decimal?)null;
                this.StruDepth3rd = this.Davg3rd != null && this.Davg3rd != 0 ? Utlity.DataConvert.RoundNumeric(31831m / (this.Davg3rd.Value * this.Davg3rd.Value), 2) : (decimal?)null;
                // This must follow the three depth assignments, because GetAvg reads the values
                // just computed.
                this.AvgStruDepth = GetAvg(this.StruDepth1st, this.StruDepth2nd, this.StruDepth3rd, 2);
                // An average below 0.2 is shown as the text "＜0.2mm". Otherwise the memo is the
                // decimal's own string, and a null average leaves the memo null.
                this.AvgStruDepthMemo = (this.AvgStruDepth != null && this.AvgStruDepth < 0.2m) ? "＜0.2mm" : (this.AvgStruDepth != null ? this.AvgStruDepth.ToString() : null);
            }
        }

        /// <summary>
        /// With both readings present, their sum is used. With one present, that reading alone is
        /// used, and with neither the result is null. RoundNumInt receives twice the average and
        /// its output is halved, so the len rounding applies on a doubled scale.
        /// </summary>
        private decimal? GetDAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? result = null;
            // (exp1 + exp2) / 2 * 2 equals exp1 + exp2. For readings 10 and 11, RoundNumInt
            // receives 21 with len 1, and its result is divided by 2.
            if (exp1 != null && exp2 != null) result = Utlity.DataConvert.RoundNumInt((exp1.Value + exp2.Value) / 2 * 2, len) / 2;
            else if (exp1 == null && exp2 != null) result = Utlity.DataConvert.RoundNumInt(exp2.Value * 2, len) / 2;
            else if (exp1 != null && exp2 == null) result = Utlity.DataConvert.RoundNumInt(exp1.Value * 2, len) / 2;
            return result;
        }

        /// <summary>
        /// Averages the non-null values, dividing by how many are present, and passes the result to
        /// RoundNumeric with len. All three null returns null. Example: 19.89, null and 20.11 give
        /// 40 / 2 = 20 before rounding.
        /// </summary>
        private decimal? GetAvg(decimal?exp1,decimal?exp2,decimal?exp3,int len)
        {
            decimal? result = null;
            if (exp1 != null && exp2 != null && exp3 != null) result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            else if (exp1 == null && exp2 != null && exp3 != null) result = Utlity.DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            else if (exp1 != null && exp2 == null && exp3 != null) result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            else if (exp1 != null && exp2 != null && exp3 == null) result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            else if (exp1 != null && exp2 == null && exp3 == null) result = Utlity.DataConvert.RoundNumeric(exp1.Value ,len);
            else if (exp1 == null && exp2 != null && exp3 == null) result = Utlity.DataConvert.RoundNumeric(exp2.Value, len);
            else if (exp1 == null && exp2 == null && exp3 != null) result = Utlity.DataConvert.RoundNumeric(exp3.Value, len);
            return result;
        }
         /// <summary>
        /// 验证数据
        /// </summary>
        public bool CheckIsNull()
        {
            // Returns true only when every listed field is null or empty, so a single value marks
            // the row as filled. TestSerial is not among the fields tested.
            if (string.IsNullOrEmpty(this.Stake) && string.IsNullOrEmpty(this.Position) && this.D1_1st == null &&
                this.D2_1st == null && this.Davg1st == null && this.StruDepth1st == null &&
                this.D1_2nd == null && this.D2_2nd == null && this.Davg2nd == null && this.StruDepth2nd == null &&
                this.D1_3rd == null && this.D2_3rd == null && this.Davg3rd == null && this.AvgStruDepthMemo == null &&
                this.StruDepth3rd == null && this.AvgStruDepth == null) return true;
            else return false;
        }
    }
}
