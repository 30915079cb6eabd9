/*
 * Models one specimen row with three fold and six compression load readings, the strengths derived
 * from them, and the average of each set. Every field has two properties: a plain one that only
 * stores, and a P-prefixed one that also reports its name. OnValueChangedCals reacts to those
 * names. It fills in the age from the two dates, strengths from loads, and averages from
 * strengths, then calls RefreshData. An average is kept only if enough readings lie within 10% of
 * their mean; otherwise it is cleared and SetMsg receives a retest warning. Derived values follow
 * only changes made through the P properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050405DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// The two warnings say that at least two results differ from the mean by more than ±10%
        /// and ask for a retest, one for fold and one for compression. They match the failure
        /// counts tested below.
        /// </summary>
        const String AVGFOLD_MESSAGE = "抗折试验结果中至少有两个值与平均值的差值超过平均值的±10%，请重新试验！";
        const String AVGCMPR_MESSAGE = @"抗压试验结果中至少有两个值与平均值的差值超过平均值的±10%，请重新试验！";

        #region  处理数据后、与外界通讯相关Action
        /// <summary>
        /// Receives an empty string to clear the old warning each time a strength average is
        /// reconsidered, and one of the two warnings when an average fails. Because it is not
        /// serialized, it is null after deserialization until it is reassigned.
        /// </summary>
        [NonSerialized]
        public Action<String> SetMsg;
        #endregion

        /// <summary>
        /// When true, fold strengths are left as they are and are not computed from loads. Setting
        /// it to true through PIsDirectFold clears the three fold loads.
        /// </summary>
        private bool _isdirectfold = false;

        private Int32? _specgroupid;

        private DateTime? _formdate;

        private DateTime? _spectestdate;

        private Int32? _age;

        private Decimal? _foldload1;

        private Decimal? _foldstrth1;

        private Decimal? _foldload2;

        private Decimal? _foldstrth2;

        private Decimal? _foldload3;

        private Decimal? _foldstrth3;

        private Decimal? _avgfoldstrth;

        private Decimal? _cmprload1;

        private Decimal? _cmprstrth1;

        private Decimal? _cmprload2;

        private Decimal? _cmprstrth2;

        private Decimal? _cmprload3;

        private Decimal? _cmprstrth3;

        private Decimal? _cmprload4;

        private Decimal? _cmprstrth4;

        private Decimal? _cmprload5;

        private Decimal? _cmprstrth5;

        private Decimal? _cmprload6;

        private Decimal? _cmprstrth6;

        private Decimal? _avgcmprstrth;

        /// <summary>
        /// The plain properties below read and write the same fields as the P-prefixed ones but
        /// raise no notification, so setting them never recomputes age, strengths or averages.
        /// </summary>
        public Int32? SpecGroupID
        { 
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        public DateTime? FormDate
        { 
            get { return _formdate; }
            set { _formdate = value; }
        }

        public DateTime? SpecTestDate
        { 
            get { return _spectestdate; }
            set { _spectestdate = value; }
        }

        public Int32? Age
        { 
            get { return _age; }
            set { _age = value; }
     
        }

        public Decimal? FoldLoad1
        { 
            get { return _foldload1; }
            set { _foldload1 = value; }
        }

        public Decimal? FoldStrth1
        { 
            get { return _foldstrth1; }
            set { _foldstrth1 = value; }
        }

        public Decimal? FoldLoad2
        { 
            get { return _foldload2; }
            set { _foldload2 = value; }
        }

        public Decimal? FoldStrth2
        { 
            get { return _foldstrth2; }
            set { _foldstrth2 = value; }
        }

        public Decimal? FoldLoad3
        { 
            get { return _foldload3; }
            set { _foldload3 = value; }
        }

        public Decimal? FoldStrth3
        { 
            get { return _foldstrth3; }
            set { _foldstrth3 = value; }
        }

        public Decimal? AvgFoldStrth
        { 
            get { return _avgfoldstrth; }
            set { _avgfoldstrth = value; }
        }

        public Decimal? CmprLoad1
        { 
            get { return _cmprload1; }
            set { _cmprload1 = value; }
        }

        public Decimal? CmprStrth1
        { 
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }

        public Decimal? CmprLoad2
        { 
            get { return _cmprload2; }
            set { _cmprload2 = value; }
        }

        public Decimal? CmprStrth2
        { 
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }

        public Decimal? CmprLoad3
        { 
            get { return _cmprload3; }
            set { _cmprload3 = value; }
        }

        public Decimal? CmprStrth3
        { 
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }

        public Decimal? CmprLoad4
        { 
            get { return _cmprload4; }
            set { _cmprload4 = value; }
        }

        public Decimal? CmprStrth4
        { 
            get { return _cmprstrth4; }
            set { _cmprstrth4 = value; }
        }

        public Decimal? CmprLoad5
        { 
            get { return _cmprload5; }
            set { _cmprload5 = value; }
        }

        public Decimal? CmprStrth5
        { 
            get { return _cmprstrth5; }
            set { _cmprstrth5 = value; }
        }

        public Decimal? CmprLoad6
        { 
            get { return _cmprload6; }
            set { _cmprload6 = value; }
        }

        public Decimal? CmprStrth6
        { 
            get { return _cmprstrth6; }
            set { _cmprstrth6 = value; }
        }

        public Decimal? AvgCmprStrth
        { 
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }

        public bool IsDirectFold
        {
            get { return _isdirectfold; }
            set { _isdirectfold = value; }
        }

        #region SQL执行
        /// <summary>
        /// Each P property shares its backing field with the plain property of the same name and
        /// passes its own P-prefixed name to OnPropertyChanged; these are the names
        /// OnValueChangedCals tests for.
        /// </summary>
        public Int32? PSpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; OnPropertyChanged("PSpecGroupID"); }
        }

        public DateTime? PFormDate
        {
            get { return _formdate; }
            set { _formdate = value; OnPropertyChanged("PFormDate"); }
        }

        public DateTime? PSpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; OnPropertyChanged("PSpecTestDate"); }
        }

        public Int32? PAge
        {
            get { return _age; }
            set { _age = value; OnPropertyChanged("PAge"); }
        }

        public Decimal? PFoldLoad1
        {
            get { return _foldload1; }
            set { _foldload1 = value; OnPropertyChanged("PFoldLoad1"); }
        }

        public Decimal? PFoldStrth1
        {
            get { return _foldstrth1; }
            set { _foldstrth1 = value; OnPropertyChanged("PFoldStrth1"); }
        }

        public Decimal? PFoldLoad2
        {
            get { return _foldload2; }
            set { _foldload2 = value; OnPropertyChanged("PFoldLoad2"); }
        }

        public Decimal? PFoldStrth2
        {
            get { return _foldstrth2; }
            set { _foldstrth2 = value; OnPropertyChanged("PFoldStrth2"); }
        }

        public Decimal? PFoldLoad3
        {
            get { return _foldload3; }
            set { _foldload3 = value; OnPropertyChanged("PFoldLoad3"); }
        }

        public Decimal? PFoldStrth3
        {
            get { return _foldstrth3; }
            set { _foldstrth3 = value; OnPropertyChanged("PFoldStrth3"); }
        }

        public Decimal? PAvgFoldStrth
        {
            get { return _avgfoldstrth; }
            set { _avgfoldstrth = value; OnPropertyChanged("PAvgFoldStrth"); }
        }

        public Decimal? PCmprLoad1
        {
            get { return _cmprload1; }
            set { _cmprload1 = value; OnPropertyChanged("PCmprLoad1"); }
        }

        public Decimal? PCmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; OnPropertyChanged("PCmprStrth1"); }
        }

        public Decimal? PCmprLoad2
        {
            get { return _cmprload2; }
            set { _cmprload2 = value; OnPropertyChanged("PCmprLoad2"); }
        }

        public Decimal? PCmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; OnPropertyChanged("PCmprStrth2"); }
        }

        public Decimal? PCmprLoad3
        {
            get { return _cmprload3; }
            set { _cmprload3 = value; OnPropertyChanged("PCmprLoad3"); }
        }

        public Decimal? PCmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; OnPropertyChanged("PCmprStrth3"); }
        }

        public Decimal? PCmprLoad4
        {
            get { return _cmprload4; }
            set { _cmprload4 = value; OnPropertyChanged("PCmprLoad4"); }
        }

        public Decimal? PCmprStrth4
        {
            get { return _cmprstrth4; }
            set { _cmprstrth4 = value; OnPropertyChanged("PCmprStrth4"); }
        }

        public Decimal? PCmprLoad5
        {
            get { return _cmprload5; }
            set { _cmprload5 = value; OnPropertyChanged("PCmprLoad5"); }
        }

        public Decimal? PCmprStrth5
        {
            get { return _cmprstrth5; }
            set { _cmprstrth5 = value; OnPropertyChanged("PCmprStrth5"); }
        }

        public Decimal? PCmprLoad6
        {
            get { return _cmprload6; }
            set { _cmprload6 = value; OnPropertyChanged("PCmprLoad6"); }
        }

        public Decimal? PCmprStrth6
        {
            get { return _cmprstrth6; }
            set { _cmprstrth6 = value; OnPropertyChanged("PCmprStrth6"); }
        }

        public Decimal? PAvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; OnPropertyChanged("PAvgCmprStrth"); }
        }

        public bool PIsDirectFold
        {
            get { return _isdirectfold; }
            // Unlike the other P setters, this one calls OnValueChangedCals directly with its
            // name, so load clearing and fold strength recomputation happen inside this setter.
            set { _isdirectfold = value; OnValueChangedCals("PIsDirectFold"); }
        }

        #endregion

        #region 数据通知处理

        /// <summary>
        /// Dispatches on the reported name in a fixed order: age, the direct-fold switch, fold
        /// strengths, fold average, compression strengths, compression average, then RefreshData. A
        /// single call runs only the blocks that match its name. For example, a PFoldLoad1 call
        /// updates PFoldStrth1 here, but the fold average is redone only when a call arrives with a
        /// fold strength name.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // Calc Age From : SpecTestDate - FormDate
            if (propertyName == "PSpecTestDate" || propertyName == "PFormDate")
            {
                // Runs for either date, so the age follows whichever one changed; MyAgeCalcs holds
                // the null and range rules.
                this.MyAgeCalcs();
            }

            #region Calc Fold Strth1,2,3 and Avgv
            // Scratch values shared by both average blocks: avg first holds the plain mean and is
            // then overwritten by the average of the kept readings.
            decimal avg = 0;
            List<decimal> cal = null;
            // Switching to direct mode clears the three loads before the strength blocks below
            // run. Those blocks then skip because the flag is set, so any strengths already
            // present stay unchanged.
            if (propertyName == "PIsDirectFold")
            {
                if (this.PIsDirectFold)
                {
                    this.PFoldLoad1 = null;
                    this.PFoldLoad2 = null;
                    this.PFoldLoad3 = null;
                }
            }

            // Recomputed on the load's own name or on any change of the direct flag, so turning
            // direct mode off rebuilds each strength from its load, or nulls the strength if the
            // load was cleared.
            if (propertyName == "PIsDirectFold" || propertyName == "PFoldLoad1")
            {

                if(!this.PIsDirectFold)
                {
                    if(PFoldLoad1 != null)
                    {
                        // Example: a load of 2.56 gives 150 × 2.56 × 1000 / 64000 = 6.0, rounded
                        // to one decimal by DataConvert.RoundNumeric.
                        this.PFoldStrth1 = DataConvert.RoundNumeric(this.GetFoldStrth(this.PFoldLoad1.Value), 1);
                    }
                    else
                    {
                        this.PFoldStrth1 = null;
                    }
                }
            }

            if (propertyName == "PIsDirectFold" || propertyName == "PFoldLoad2")
            {

                if(!this.PIsDirectFold)
                {
                    if(PFoldLoad2 != null)
                    {
                        this.PFoldStrth2 = DataConvert.RoundNumeric(this.GetFoldStrth(this.PFoldLoad2.Value), 1);
                    }
                    else
                    {
                        this.PFoldStrth2 = null;
                    }
                }
            }

            if (propertyName == "PIsDirectFold" || propertyName == "PFoldLoad3")
            {

                if(!this.PIsDirectFold)
                {
                    if(PFoldLoad3 != null)
                    {
                        this.PFoldStrth3 = DataConvert.RoundNumeric(this.GetFoldStrth(this.PFoldLoad3.Value), 1);
                    }
                    else
                    {
                        this.PFoldStrth3 = null;
                    }
                }
            }

            // The fold average is reconsidered only when the call carries one of the three fold
            // strength names.
            if (propertyName == "PFoldStrth1" || propertyName == "PFoldStrth2" || propertyName == "PFoldStrth3") 
            {
                if(SetMsg != null)
                {
                    // Clears any earlier warning before checking again, so the warning goes away
                    // once the readings pass or become incomplete.
                    SetMsg(string.Empty);
                }
                // All three strengths are required; if any one is missing, the average is nulled
                // and no warning is sent.
                if(PFoldStrth1 != null && PFoldStrth2 != null && PFoldStrth3 != null)
                {
                    avg = Entry.TestBase.Test05.Test050405DetailEntry3.GetFoldStrthAvg(this.PFoldStrth1.Value, this.PFoldStrth2.Value, this.PFoldStrth3.Value);
                    cal = new List<decimal>();
                    // A reading is kept when it lies within 10% of the plain mean, bound
                    // inclusive. Example: 6.0, 6.2 and 7.5 give a mean of 6.5667 and a bound of
                    // 0.65667, so 6.0 and 6.2 are kept and 7.5, off by 0.9333, is dropped. A
                    // negative mean makes the bound negative, so nothing is kept; if all three are
                    // 0, all three are kept.
                    if(Math.Abs(this.PFoldStrth1.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PFoldStrth1.Value);
                    }
                    if(Math.Abs(this.PFoldStrth2.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PFoldStrth2.Value);
                    }
                    if(Math.Abs(this.PFoldStrth3.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PFoldStrth3.Value);
                    }
                    // Failing means at most one of three was kept, which is two or more outliers,
                    // as the warning states; the average is then cleared and the fold warning is
                    // sent.
                    if (cal.Count <= 1)
                    {
                        this.PAvgFoldStrth = null;

                        if (SetMsg != null)
                        {
                            SetMsg(AVGFOLD_MESSAGE);
                        }
                    }
                    else
                    {
                        // Otherwise the two or three kept readings go to TestCalculate.AutoAvg,
                        // whose result is rounded to one decimal; in the example above the list
                        // holds 6.0 and 6.2.
                        avg = TestCalculate.AutoAvg(cal).Value;
                        this.PAvgFoldStrth = DataConvert.RoundNumeric(avg, 1);
                    }
                }
                else
                {
                    this.PAvgFoldStrth = null;
                }
            }

            #endregion

            #region Calc Cmpr Strth1,2,3,4,5,6 and AvgValue

            // Each compression strength is recomputed only on its own load's name; compression has
            // no direct-entry switch.
            if (propertyName == "PCmprLoad1")
            {
                if(PCmprLoad1 != null)
                {
                    // Example: a load of 40 gives 40 × 1000 / 1600 = 25.0.
                    this.PCmprStrth1 = DataConvert.RoundNumeric(this.GetCmprStrth(this.PCmprLoad1.Value), 1);
                }
                else
                {
                    this.PCmprStrth1 = null;
                }
            }
            
            if (propertyName == "PCmprLoad2")
            {
                if(PCmprLoad2 != null)
                {
                    this.PCmprStrth2 = DataConvert.RoundNumeric(this.GetCmprStrth(this.PCmprLoad2.Value), 1);
                }
                else
                {
                    this.PCmprStrth2 = null;
                }
            }

            if (propertyName == "PCmprLoad3")
            {
                if(PCmprLoad3 != null)
                {
                    this.PCmprStrth3 = DataConvert.RoundNumeric(this.GetCmprStrth(this.PCmprLoad3.Value), 1);
                }
                else
                {
                    this.PCmprStrth3 = null;
                }
            }

            if (propertyName == "PCmprLoad4")
            {
                if(PCmprLoad4 != null)
                {
                    this.PCmprStrth4 = DataConvert.RoundNumeric(this.GetCmprStrth(this.PCmprLoad4.Value), 1);
                }
                else
                {
                    this.PCmprStrth4 = null;
                }
            }

            if (propertyName == "PCmprLoad5")
            {
                if(PCmprLoad5 != null)
                {
                    this.PCmprStrth5 = DataConvert.RoundNumeric(this.GetCmprStrth(this.PCmprLoad5.Value), 1);
                }
                else
                {
                    this.PCmprStrth5 = null;
                }
            }

            if (propertyName == "PCmprLoad6")
            {
                if(PCmprLoad6 != null)
                {
                    this.PCmprStrth6 = DataConvert.RoundNumeric(this.GetCmprStrth(this.PCmprLoad6.Value), 1);
                }
                else
                {
                    this.PCmprStrth6 = null;
                }
            }

            // Same scheme as the fold average, over six readings: clear the warning, require all
            // six, then filter by 10% of the mean.
            if (propertyName == "PCmprStrth1" || propertyName == "PCmprStrth2" || propertyName == "PCmprStrth3" || propertyName == "PCmprStrth4" || propertyName == "PCmprStrth5" || propertyName == "PCmprStrth6")
            {
                if(SetMsg != null)
                {
                    SetMsg(string.Empty);
                }

                if(PCmprStrth1 != null && PCmprStrth2 != null && PCmprStrth3 != null && PCmprStrth4 != null && PCmprStrth5 != null && PCmprStrth6 != null)
                {
                    avg = this.GetCmprStrthAvg(this.PCmprStrth1.Value, this.PCmprStrth2.Value, this.PCmprStrth3.Value, this.PCmprStrth4.Value, this.PCmprStrth5.Value, this.PCmprStrth6.Value);
                    cal = new List<decimal>();
                    // Example: 40, 41, 42, 39, 40 and 50 have a mean of 42 and a bound of 4.2; 50
                    // is off by 8 and dropped, while the other five lie within the bound and are
                    // kept.
                    if(Math.Abs(this.PCmprStrth1.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PCmprStrth1.Value);
                    }
                    if(Math.Abs(this.PCmprStrth2.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PCmprStrth2.Value);
                    }
                    if(Math.Abs(this.PCmprStrth3.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PCmprStrth3.Value);
                    }
                    if(Math.Abs(this.PCmprStrth4.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PCmprStrth4.Value);
                    }
                    if(Math.Abs(this.PCmprStrth5.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PCmprStrth5.Value);
                    }
                    if(Math.Abs(this.PCmprStrth6.Value - avg) <= avg * 0.1M)
                    {
                        cal.Add(this.PCmprStrth6.Value);
                    }
                    // Passing needs at least five of the six kept, so two or more outliers fail,
                    // matching the warning; the example above keeps five and passes.
                    if (cal.Count <= 4)
                    {
                        this.PAvgCmprStrth = null;

                        if (SetMsg != null)
                        {
                            SetMsg(AVGCMPR_MESSAGE);
                        }
                    }
                    else
                    {
                        // The five or six kept readings are averaged by TestCalculate.AutoAvg and
                        // the result is rounded to one decimal.
                        avg = TestCalculate.AutoAvg(cal).Value;
                        this.PAvgCmprStrth = DataConvert.RoundNumeric(avg, 1);
                    }
                }
                else
                {
                    this.PAvgCmprStrth = null;
                }
            }
            #endregion

            // Runs after every name, including names that matched no block above.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// The age is the whole-day difference of test date minus form date. TimeSpan.Days drops
        /// partial days, so 27 days 23 hours gives 27, and a test date before the form date gives a
        /// negative age.
        /// </summary>
        private void MyAgeCalcs()
        {
            if(PSpecTestDate.HasValue && PFormDate.HasValue)
            {
                TimeSpan ts = PSpecTestDate.Value - PFormDate.Value;
                // A difference outside the Int16 range stores null instead of the day count.
                if (ts.Days > Int16.MaxValue || ts.Days < Int16.MinValue)
                {
                    PAge = null;
                }
                else
                {
                    PAge = ts.Days;
                }
            }
            else
            {
                // With either date missing, the age is cleared rather than left stale.
                PAge = null;
            }
        }
        #endregion

        #region 公式计算

        /// <summary>
        /// A public static field, so it can be reassigned from outside. It is the plain mean of
        /// three, for example (6.0 + 6.2 + 7.5) / 3 = 6.5667.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal> GetFoldStrthAvg = (arg1, arg2, arg3) =>
        {
            return (arg1 + arg2 + arg3) / 3M;
        };

        /// <summary>
        /// Plain mean of six. The int divisor is converted to decimal, so nothing is truncated; the
        /// six example values above sum to 252 and give 42.
        /// </summary>
        private decimal GetCmprStrthAvg(decimal cmprStrth1, decimal cmprStrth2, decimal cmprStrth3, decimal cmprStrth4, decimal cmprStrth5, decimal cmprStrth6)
        {
            return (cmprStrth1 + cmprStrth2 + cmprStrth3 + cmprStrth4 + cmprStrth5 + cmprStrth6) / 6;
        }

        /// <summary>
        /// Converts a load to a fold strength by multiplying by 150 × 1000 / 64000, which is
        /// 2.34375 per unit of load; the caller does the rounding.
        /// </summary>
        private Func<decimal, decimal> GetFoldStrth = (arg1) =>
        {
            return 150.0M * arg1 * 1000M / 64000M;
        };

        /// <summary>
        /// Converts a load to a compression strength by multiplying by 1000 / 1600, which is 0.625;
        /// the caller rounds to one decimal.
        /// </summary>
        private Func<decimal, decimal> GetCmprStrth = (arg1) =>
        {
            return arg1 * 1000M / 1600M;
        };

        #endregion
    }
}
