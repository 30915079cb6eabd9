/*
 * Holds one detail row of six specimen load readings and recalculates derived values from them.
 * Each measured property stores its value and then calls OnPropertyChanged with its own name.
 * OnValueChangedCals takes a property name and does one of two things. For either date name it
 * recomputes Age from the two date strings. For any load name it recomputes all six CmprStrth
 * values, their average and that average as a percentage of MortarDesignStrth. The derived values
 * are assigned through their own setters, so they report their changes too. GetAvgAll, GetAvg and
 * GetAvgCmprStrth are averaging helpers, and only GetAvgAll is used by the recalculation.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050402DetailList_5 : BaseEntry
    {
        /// <summary>
        /// Divisor for PctOfDesignStrth. A null or zero value leaves that percentage null.
        /// </summary>
        private Nullable<decimal> _mortardesignstrth;
        private Nullable<int> _specgroupid;
        /// <summary>
        /// Both dates are kept as text and are only turned into DateTime by DateTime.Parse when Age
        /// is computed. A non-empty string that does not parse makes that computation throw
        /// FormatException.
        /// </summary>
        private string _spectestdate;
        private string _formdate;
        /// <summary>
        /// Derived value: the whole days from FormDate to SpecTestDate, or null when either date
        /// string is null or empty.
        /// </summary>
        private Nullable<decimal> _age;
        private Nullable<decimal> _limitload1;
        /// <summary>
        /// Each CmprStrth value is derived from the LimitLoad with the same index. A value written
        /// here directly is replaced the next time any LimitLoad name is processed.
        /// </summary>
        private Nullable<decimal> _cmprstrth1;
        private Nullable<decimal> _limitload2;
        private Nullable<decimal> _cmprstrth2;
        private Nullable<decimal> _limitload3;
        private Nullable<decimal> _cmprstrth3;
        private Nullable<decimal> _limitload4;
        private Nullable<decimal> _cmprstrth4;
        private Nullable<decimal> _limitload5;
        private Nullable<decimal> _cmprstrth5;
        private Nullable<decimal> _limitload6;
        private Nullable<decimal> _cmprstrth6;
        /// <summary>
        /// Derived average of the non-null CmprStrth values, or null when their total is zero.
        /// </summary>
        private Nullable<decimal> _avgcmprstrth;
        /// <summary>
        /// Derived value: AvgCmprStrth as a percentage of MortarDesignStrth.
        /// </summary>
        private Nullable<decimal> _pctofdesignstrth;

        public Nullable<decimal> MortarDesignStrth 
        {
            set{ _mortardesignstrth = value; OnPropertyChanged("MortarDesignStrth"); }
            get{ return _mortardesignstrth; }
        }

        public Nullable<int> SpecGroupID 
        {
            set{ _specgroupid = value; OnPropertyChanged("SpecGroupID"); }
            get{ return _specgroupid; }
        }

        public string SpecTestDate 
        {
            set{ _spectestdate = value; OnPropertyChanged("SpecTestDate"); }
            get{ return _spectestdate; }
        }

        public string FormDate 
        {
            set{ _formdate = value; OnPropertyChanged("FormDate"); }
            get{ return _formdate; }
        }

        public Nullable<decimal> Age 
        {
            set{ _age = value; OnPropertyChanged("Age"); }
            get{ return _age; }
        }

        public Nullable<decimal> LimitLoad1 
        {
            set{ _limitload1 = value; OnPropertyChanged("LimitLoad1"); }
            get{ return _limitload1; }
        }

        public Nullable<decimal> CmprStrth1 
        {
            set{ _cmprstrth1 = value; OnPropertyChanged("CmprStrth1"); }
            get{ return _cmprstrth1; }
        }

        public Nullable<decimal> LimitLoad2 
        {
            set{ _limitload2 = value; OnPropertyChanged("LimitLoad2"); }
            get{ return _limitload2; }
        }

        public Nullable<decimal> CmprStrth2 
        {
            set{ _cmprstrth2 = value; OnPropertyChanged("CmprStrth2"); }
            get{ return _cmprstrth2; }
        }

        public Nullable<decimal> LimitLoad3 
        {
            set{ _limitload3 = value; OnPropertyChanged("LimitLoad3"); }
            get{ return _limitload3; }
        }

        public Nullable<decimal> CmprStrth3 
        {
            set{ _cmprstrth3 = value; OnPropertyChanged("CmprStrth3"); }
            get{ return _cmprstrth3; }
        }

        public Nullable<decimal> LimitLoad4 
        {
            set{ _limitload4 = value; OnPropertyChanged("LimitLoad4"); }
            get{ return _limitload4; }
        }

        public Nullable<decimal> CmprStrth4 
        {
            set{ _cmprstrth4 = value; OnPropertyChanged("CmprStrth4"); }
            get{ return _cmprstrth4; }
        }

        public Nullable<decimal> LimitLoad5 
        {
            set{ _limitload5 = value; OnPropertyChanged("LimitLoad5"); }
            get{ return _limitload5; }
        }

        public Nullable<decimal> CmprStrth5 
        {
            set{ _cmprstrth5 = value; OnPropertyChanged("CmprStrth5"); }
            get{ return _cmprstrth5; }
        }

        public Nullable<decimal> LimitLoad6 
        {
            set{ _limitload6 = value; OnPropertyChanged("LimitLoad6"); }
            get{ return _limitload6; }
        }

        public Nullable<decimal> CmprStrth6 
        {
            set{ _cmprstrth6 = value; OnPropertyChanged("CmprStrth6"); }
            get{ return _cmprstrth6; }
        }

        public Nullable<decimal> AvgCmprStrth 
        {
            set{ _avgcmprstrth = value; OnPropertyChanged("AvgCmprStrth"); }
            get{ return _avgcmprstrth; }
        }

        public Nullable<decimal> PctOfDesignStrth 
        {
            set{ _pctofdesignstrth = value; OnPropertyChanged("PctOfDesignStrth"); }
            get{ return _pctofdesignstrth; }
        }

        /// <summary>
        /// 上传
        ///</summary>
        private int _upload = 0;
        /// <summary>
        /// Plain int that starts at 0. Unlike the measured properties, its setter does not call
        /// OnPropertyChanged.
        /// </summary>
        public int Upload 
        {
            get{ return _upload; }
            set{ _upload = value; }
        }

        /// <summary>
        /// 下传
        ///</summary>
        private int _download = 0;
        /// <summary>
        /// Same shape as Upload: it starts at 0 and its setter raises no change notification.
        /// </summary>
        public int Download 
        {
            get{ return _download; }
            set{ _download = value; }
        }


        /// <summary>
        /// Recomputes derived values for the property name passed in, after the base handling runs.
        /// Any other name falls through with nothing changed here, and that includes
        /// MortarDesignStrth. A new design strength is therefore not reflected in PctOfDesignStrth
        /// by this method until a LimitLoad name is passed.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "SpecTestDate" || PropertyName == "FormDate")
            {
                // Both strings must be non-null and non-empty. Otherwise Age is cleared rather
                // than left holding an old value.
                if (SpecTestDate != null && SpecTestDate != string.Empty && FormDate != null && FormDate != string.Empty)
                {
                    // TimeSpan.Days gives whole days and drops any time of day. It is negative
                    // when SpecTestDate is earlier than FormDate. For example, dates 28 days apart
                    // give an Age of 28.
                    Age = (decimal)(DateTime.Parse(SpecTestDate) - DateTime.Parse(FormDate)).Days;
                }
                else
                {
                    Age = null;
                }
            }
            // A change to any one load recomputes all six strengths, so after this block every
            // CmprStrth matches its current LimitLoad.
            if (PropertyName == "LimitLoad1" || PropertyName == "LimitLoad2" || PropertyName == "LimitLoad3" || PropertyName == "LimitLoad4"
                || PropertyName == "LimitLoad5" || PropertyName == "LimitLoad6")
            {
                // Each strength is the load times 1000 divided by 4998.49, passed to
                // DataConvert.RoundNumeric with 1. For example, a load of 50 gives 50000 / 4998.49
                // ≈ 10.003 before rounding. A null load gives a null strength rather than zero,
                // which keeps it out of the average.
                CmprStrth1 = LimitLoad1 != null ? (decimal?)DataConvert.RoundNumeric(((decimal)LimitLoad1) * 1000 / 4998.49M, 1) : null;
                CmprStrth2 = LimitLoad2 != null ? (decimal?)DataConvert.RoundNumeric(((decimal)LimitLoad2) * 1000 / 4998.49M, 1) : null;
                CmprStrth3 = LimitLoad3 != null ? (decimal?)DataConvert.RoundNumeric(((decimal)LimitLoad3) * 1000 / 4998.49M, 1) : null;
                CmprStrth4 = LimitLoad4 != null ? (decimal?)DataConvert.RoundNumeric(((decimal)LimitLoad4) * 1000 / 4998.49M, 1) : null;
                CmprStrth5 = LimitLoad5 != null ? (decimal?)DataConvert.RoundNumeric(((decimal)LimitLoad5) * 1000 / 4998.49M, 1) : null;
                CmprStrth6 = LimitLoad6 != null ? (decimal?)DataConvert.RoundNumeric(((decimal)LimitLoad6) * 1000 / 4998.49M, 1) : null;
                // Averages only the non-null strengths. For example, 10.0 and 12.0 with four nulls
                // give 22.0 / 2 = 11.0.
                AvgCmprStrth = this.GetAvgAll(CmprStrth1, CmprStrth2, CmprStrth3, CmprStrth4, CmprStrth5, CmprStrth6, 1);
                // The zero check guards the division below. A missing average or design strength
                // clears the percentage.
                if (AvgCmprStrth != null && MortarDesignStrth != null && MortarDesignStrth != 0)
                {
                    // For example, an average of 11.0 against a design strength of 10 gives 110.0.
                    PctOfDesignStrth = (decimal?)DataConvert.RoundNumeric(((decimal)AvgCmprStrth) * 100 / ((decimal)MortarDesignStrth), 1);
                }
                else
                {
                    PctOfDesignStrth = null;
                }
            }
             
        }

        /// <summary>
        /// Assigns through the property rather than the field, so OnPropertyChanged still fires for
        /// MortarDesignStrth.
        /// </summary>
        public void SetMortarDesignStrth(Nullable<decimal> value)
        {
            this.MortarDesignStrth = value;
        }


        /// <summary>
        /// 计算平均值
        /// </summary>
        private Nullable<decimal> GetAvg(Nullable<decimal> exp1, Nullable<decimal> exp2, Nullable<decimal> exp3, int len)
        {
            // Averages whichever of the three values are non-null. Three values are divided by 3,
            // two by 2, and a single value is returned rounded. If all three are null, value stays
            // null. The seven conditions are mutually exclusive, so at most one assignment runs.
            Nullable<decimal> value = null;
            if (exp1 != null && exp2 != null && exp3 != null)
            {
                value = DataConvert.RoundNumeric((decimal)(exp1 + exp2 + exp3) / 3, len);
            }
            if (exp1 == null && exp2 != null && exp3 != null)
            {
                value = DataConvert.RoundNumeric((decimal)(exp2 + exp3) / 2, len);
            }
            if (exp1 != null && exp2 == null && exp3 != null)
            {
                value = DataConvert.RoundNumeric((decimal)(exp1 + exp3) / 2, len);
            }
            if (exp1 != null && exp2 != null && exp3 == null)
            {
                value = DataConvert.RoundNumeric((decimal)(exp1 + exp2) / 2, len);
            }
            if (exp1 != null && exp2 == null && exp3 == null)
            {
                value = DataConvert.RoundNumeric((decimal)exp1, len);
            }
            if (exp1 == null && exp2 != null && exp3 == null)
            {
                value = DataConvert.RoundNumeric((decimal)exp2, len);
            }
            if (exp1 == null && exp2 == null && exp3 != null)
            {
                value = DataConvert.RoundNumeric((decimal)exp3, len);
            }
            return value;
        }

        /// <summary>
        /// Sums the non-null arguments and divides by how many there were, rounding with len. value
        /// starts at 0 rather than null, so adding non-null values keeps it non-null.
        /// </summary>
        private Nullable<decimal> GetAvgAll(Nullable<decimal> exp1, Nullable<decimal> exp2, Nullable<decimal> exp3, Nullable<decimal> exp4, Nullable<decimal> exp5, Nullable<decimal> exp6, int len)
        {
            Nullable<decimal> value = 0;
            int num = 0;
            if (exp1 != null)
            {
                value = value + exp1;
                num++;
            }
            if (exp2 != null)
            {
                value = value + exp2;
                num++;
            }
            if (exp3 != null)
            {
                value = value + exp3;
                num++;
            }
            if (exp4 != null)
            {
                value = value + exp4;
                num++;
            }
         
            if (exp5 != null)
            {
                value = value + exp5;
                num++;
            }
            if (exp6 != null)
            {
                value = value + exp6;
                num++;
            }

            // A zero total returns null. This covers the case where all six arguments are null,
            // which also keeps num from being 0 in the division. It also covers non-null values
            // that add up to zero.
            if (value == 0)
            {
                return null;
            }
            else
            {
                decimal? avg = value / ((decimal)num);
                return DataConvert.RoundNumeric(Convert.ToDecimal(avg), len);
            }
        }

        /// <summary>
        /// With all three values present, the result depends on how far the outer values lie from
        /// the middle one. If both gaps exceed 15% of the middle value, it returns null. If both
        /// are within that limit, it returns the rounded mean of all three. Otherwise it returns
        /// the middle value unrounded. If any value is null, it falls back to GetAvg over the
        /// values that remain.
        /// </summary>
        public Nullable<decimal> GetAvgCmprStrth(Nullable<decimal> exp1, Nullable<decimal> exp2, Nullable<decimal> exp3, int len)
        {
            Nullable<decimal> value = null;
            Nullable<decimal> temp = null;
            if (exp1 != null && exp2 != null && exp3 != null)
            {
                decimal d1;
                decimal d2;

                // These three compare-and-swap steps sort the values in ascending order, leaving
                // exp2 as the median that both gaps are measured against. For example, 12, 10, 11
                // becomes 10, 11, 12.
                if (exp1 > exp2)
                {
                    temp = exp1;
                    exp1 = exp2;
                    exp2 = temp;
                }
                if (exp2 > exp3)
                {
                    temp = exp2;
                    exp2 = exp3;
                    exp3 = temp;
                }
                if (exp1 > exp2)
                {
                    temp = exp1;
                    exp1 = exp2;
                    exp2 = temp;
                }

                d1 = Math.Abs((decimal)exp1 - (decimal)exp2);
                d2 = Math.Abs((decimal)exp2 - (decimal)exp3);

                // With 10, 11, 12 both gaps are 1, within 0.15 × 11 = 1.65, so the mean 11 is
                // returned. With 10, 11, 14 the upper gap of 3 is too large, so the median 11 is
                // returned. With 8, 11, 14 both gaps exceed the limit, giving null.
                if ((d1 > 0.15M * exp2) && (d2 > 0.15M * exp2))
                {
                    value = null;
                }
                else if ((d1 <= 0.15M * exp2) && (d2 <= 0.15M * exp2))
                {
                    value = this.GetAvg(exp1, exp2, exp3, len);
                }
                else
                {
                    value = exp2;
                }
            } 
            else
            {
                // This fallback passes 2 as the rounding argument, not len.
                value = this.GetAvg(exp1, exp2, exp3, 2);
            }
            return value;
        }
    }
}
