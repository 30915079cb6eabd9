/*
 * Holds one group of test readings: a group serial, an overall average, ten interval averages, ten
 * interval divisors and ten Sd results, plus three child detail rows kept in DetailEntry. Every
 * value lives in one backing field reached through two properties: a plain accessor that only
 * stores, and a P-prefixed accessor marked IgnoreProperty that stores and then calls
 * OnPropertyChanged with its own name. The constructor builds the three rows through AddNewRow,
 * which subscribes each row's GetAvg event to this class's GetAvg, so a row change can average one
 * column across all rows into a PAvgL* value. OnValueChangedCals turns averages and divisors into
 * Sd values, passes Sd names on to AutoAvgSd subscribers and calls RefreshData. CopyTo copies this
 * entity and its rows by matching property name and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 二级表
    /// </summary>
    [Serializable]
    public class Test051501DetailEntry2 : DataSourceItem<Test051501DetailEntry>
    {
        /// <summary>
        /// 细节条数
        /// </summary>
        public const int DEATIL_COUNT = 3;
        /// <summary>
        /// Backing delegate for the AutoAvgSd event; NonSerialized keeps subscribed handlers out of
        /// the serialized form of this [Serializable] entity, so after deserialization it holds no
        /// handlers until they subscribe again.
        /// </summary>
        [NonSerialized]
        private Action<string> nr;
        /// <summary>
        /// Each field from here on backs both a plain property and its P-prefixed notifying twin,
        /// so a write through either one changes the value the other one reads.
        /// </summary>
        private int? _groupserial;
        /// <summary>
        /// Overall average of the rows' PL column; it is the first operand of every Sd calculation,
        /// so a change to it through PAvgL recomputes all ten Sd values.
        /// </summary>
        private decimal? _avgl;
        /// <summary>
        /// Interval averages, one per interval suffix (1, 3, 7 ... 180), each filled by GetAvg from
        /// the matching PL column of the three rows.
        /// </summary>
        private decimal? _avgl1;
        private decimal? _avgl3;
        private decimal? _avgl7;
        private decimal? _avgl14;
        private decimal? _avgl28;
        private decimal? _avgl60;
        private decimal? _avgl90;
        private decimal? _avgl120;
        private decimal? _avgl150;
        private decimal? _avgl180;
        /// <summary>
        /// Interval divisors used by GetSd; a zero or missing value makes the matching Sd null
        /// instead of being divided by.
        /// </summary>
        private decimal? _l0_1;
        private decimal? _l0_3;
        private decimal? _l0_7;
        private decimal? _l0_14;
        private decimal? _l0_28;
        private decimal? _l0_60;
        private decimal? _l0_90;
        private decimal? _l0_120;
        private decimal? _l0_150;
        private decimal? _l0_180;
        /// <summary>
        /// Computed Sd results, one per interval suffix; OnValueChangedCals overwrites them
        /// whenever their inputs change through the P-prefixed setters.
        /// </summary>
        private  decimal? _sd1;
        private decimal? _sd3;
        private decimal? _sd7;
        private decimal? _sd14;
        private decimal? _sd28;
        private decimal? _sd60;
        private decimal? _sd90;
        private  decimal? _sd120;
        private decimal? _sd150;
        private decimal? _sd180;
        /// <summary>
        /// 用于添加修改细节项后的自动计算。
        /// </summary>
        public event Action<string> AutoAvgSd
        {
            // Combines the new handler into nr by hand rather than through a field-like event;
            // adding the same handler twice makes it run twice per notification.
            add
            {
                nr = (Action<string>)System.Delegate.Combine(this.nr, value);
            }
            remove
            {
                // Delegate.Remove takes out the last matching entry of the invocation list, so one
                // removal undoes one earlier add.
                nr = (Action<string>)System.Delegate.Remove(this.nr, value);
            }
        }
        /// <summary>
        /// Plain accessor over _groupserial; writing here stores the value without any
        /// notification, unlike PGroupSerial.
        /// </summary>
        public int? GroupSerial
        {
            get
            {
                return this._groupserial;
            }
            set
            {
                this._groupserial = value;
            }
        }
        /// <summary>
        /// Writing the overall average here does not reach OnPropertyChanged, so no Sd value is
        /// recomputed; use PAvgL when the Sd values must follow.
        /// </summary>
        public decimal? AvgL
        {
            get
            {
                return this._avgl;
            }
            set
            {
                this._avgl = value;
            }
        }
        /// <summary>
        /// Same storage as PAvgL1; a direct write here leaves PSd1 holding a result computed from
        /// the old value.
        /// </summary>
        public decimal? AvgL1
        {
            get
            {
                return this._avgl1;
            }
            set
            {
                this._avgl1 = value;
            }
        }
        public decimal? AvgL3
        {
            get
            {
                return this._avgl3;
            }
            set
            {
                this._avgl3 = value;
            }
        }
        public decimal? AvgL7
        {
            get
            {
                return this._avgl7;
            }
            set
            {
                this._avgl7 = value;
            }
        }
        public decimal? AvgL14
        {
            get
            {
                return this._avgl14;
            }
            set
            {
                this._avgl14 = value;
            }
        }
        public decimal? AvgL28
        {
            get
            {
                return this._avgl28;
            }
            set
            {
                this._avgl28 = value;
            }
        }
        public decimal? AvgL60
        {
            get
            {
                return this._avgl60;
            }
            set
            {
                this._avgl60 = value;
            }
        }
        public decimal? AvgL90
        {
            get
            {
                return this._avgl90;
            }
            set
            {
                this._avgl90 = value;
            }
        }
        public decimal? AvgL120
        {
            get
            {
                return this._avgl120;
            }
            set
            {
                this._avgl120 = value;
            }
        }
        public decimal? AvgL150
        {
            get
            {
                return this._avgl150;
            }
            set
            {
                this._avgl150 = value;
            }
        }
        public decimal? AvgL180
        {
            get
            {
                return this._avgl180;
            }
            set
            {
                this._avgl180 = value;
            }
        }
        /// <summary>
        /// Same storage as PL0_1; a write here bypasses notification, so PSd1 is not refreshed even
        /// if the divisor becomes zero.
        /// </summary>
        public decimal? L0_1
        {
            get
            {
                return this._l0_1;
            }
            set
            {
                this._l0_1 = value;
            }
        }
        public decimal? L0_3
        {
            get
            {
                return this._l0_3;
            }
            set
            {
                this._l0_3 = value;
            }
        }
        public decimal? L0_7
        {
            get
            {
                return this._l0_7;
            }
            set
            {
                this._l0_7 = value;
            }
        }
        public decimal? L0_14
        {
            get
            {
                return this._l0_14;
            }
            set
            {
                this._l0_14 = value;
            }
        }
        public decimal? L0_28
        {
            get
            {
                return this._l0_28;
            }
            set
            {
                this._l0_28 = value;
            }
        }
        public decimal? L0_60
        {
            get
            {
                return this._l0_60;
            }
            set
            {
                this._l0_60 = value;
            }
        }
        public decimal? L0_90
        {
            get
            {
                return this._l0_90;
            }
            set
            {
                this._l0_90 = value;
            }
        }
        public decimal? L0_120
        {
            get
            {
                return this._l0_120;
            }
            set
            {
                this._l0_120 = value;
            }
        }
        public decimal? L0_150
        {
            get
            {
                return this._l0_150;
            }
            set
            {
                this._l0_150 = value;
            }
        }
        public decimal? L0_180
        {
            get
            {
                return this._l0_180;
            }
            set
            {
                this._l0_180 = value;
            }
        }
        /// <summary>
        /// Same storage as PSd1; a direct write here skips OnPropertyChanged, so the name is never
        /// passed to AutoAvgSd subscribers.
        /// </summary>
        public decimal? Sd1
        {
            get
            {
                return this._sd1;
            }
            set
            {
                this._sd1 = value;
            }
        }
        public decimal? Sd3
        {
            get
            {
                return this._sd3;
            }
            set
            {
                this._sd3 = value;
            }
        }
        public decimal? Sd7
        {
            get
            {
                return this._sd7;
            }
            set
            {
                this._sd7 = value;
            }
        }
        public decimal? Sd14
        {
            get
            {
                return this._sd14;
            }
            set
            {
                this._sd14 = value;
            }
        }
        public decimal? Sd28
        {
            get
            {
                return this._sd28;
            }
            set
            {
                this._sd28 = value;
            }
        }
        public decimal? Sd60
        {
            get
            {
                return this._sd60;
            }
            set
            {
                this._sd60 = value;
            }
        }
        public decimal? Sd90
        {
            get
            {
                return this._sd90;
            }
            set
            {
                this._sd90 = value;
            }
        }
        public decimal? Sd120
        {
            get
            {
                return this._sd120;
            }
            set
            {
                this._sd120 = value;
            }
        }
        public decimal? Sd150
        {
            get
            {
                return this._sd150;
            }
            set
            {
                this._sd150 = value;
            }
        }
        public decimal? Sd180
        {
            get
            {
                return this._sd180;
            }
            set
            {
                this._sd180 = value;
            }
        }
        /// <summary>
        /// Notifying twin of GroupSerial: it carries IgnoreProperty, which the plain property does
        /// not, and raises OnPropertyChanged after storing the value.
        /// </summary>
        [IgnoreProperty]
        public int? PGroupSerial
        {
            get { return this._groupserial; }
            set 
            {
                this._groupserial = value;
                OnPropertyChanged("PGroupSerial");
            }
        }
        /// <summary>
        /// Assigned by GetAvg after the PL column is averaged; the name PAvgL is one of the
        /// triggers that makes OnValueChangedCals recompute all ten Sd values.
        /// </summary>
        [IgnoreProperty]
        public decimal? PAvgL
        {
            get { return this._avgl; }
            set
            {
                // The field is stored before OnPropertyChanged runs, so anything handling the
                // notification already reads the new value.
                this._avgl = value;
                OnPropertyChanged("PAvgL");
            }
        }
        /// <summary>
        /// Assigned by GetAvg for the PL1 column; together with PAvgL and PL0_1 it feeds PSd1.
        /// </summary>
        [IgnoreProperty]
        public decimal? PAvgL1
        {
            get { return this._avgl1; }
            set
            {
                this._avgl1 = value;
                OnPropertyChanged("PAvgL1");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL3
        {
            get { return this._avgl3; }
            set
            {
                this._avgl3 = value;
                OnPropertyChanged("PAvgL3");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL7
        {
            get { return this._avgl7; }
            set
            {
                this._avgl7 = value;
                OnPropertyChanged("PAvgL7");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL14
        {
            get { return this._avgl14; }
            set
            {
                this._avgl14 = value;
                OnPropertyChanged("PAvgL14");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL28
        {
            get { return this._avgl28; }
            set
            {
                this._avgl28 = value;
                OnPropertyChanged("PAvgL28");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL60
        {
            get { return this._avgl60; }
            set
            {
                this._avgl60 = value;
                OnPropertyChanged("PAvgL60");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL90
        {
            get { return this._avgl90; }
            set
            {
                this._avgl90 = value;
                OnPropertyChanged("PAvgL90");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL120
        {
            get { return this._avgl120; }
            set
            {
                this._avgl120 = value;
                OnPropertyChanged("PAvgL120");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL150
        {
            get { return this._avgl150; }
            set
            {
                this._avgl150 = value;
                OnPropertyChanged("PAvgL150");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgL180
        {
            get { return this._avgl180; }
            set
            {
                this._avgl180 = value;
                OnPropertyChanged("PAvgL180");
            }
        }
        /// <summary>
        /// Divisor for PSd1; the name PL0_1 makes OnValueChangedCals recompute PSd1 alone.
        /// </summary>
        [IgnoreProperty]
        public decimal? PL0_1
        {
            get { return this._l0_1; }
            set
            {
                this._l0_1 = value;
                OnPropertyChanged("PL0_1");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_3
        {
            get { return this._l0_3; }
            set
            {
                this._l0_3 = value;
                OnPropertyChanged("PL0_3");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_7{
            get { return this._l0_7; }
            set
            {
                this._l0_7 = value;
                OnPropertyChanged("PL0_7");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_14
        {
            get { return this._l0_14; }
            set
            {
                this._l0_14 = value;
                OnPropertyChanged("PL0_14");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_28
        {
            get { return this._l0_28; }
            set
            {
                this._l0_28 = value;
                OnPropertyChanged("PL0_28");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_60
        {
            get { return this._l0_60; }
            set
            {
                this._l0_60 = value;
                OnPropertyChanged("PL0_60");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_90
        {
            get { return this._l0_90; }
            set
            {
                this._l0_90 = value;
                OnPropertyChanged("PL0_90");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_120
        {
            get { return this._l0_120; }
            set
            {
                this._l0_120 = value;
                OnPropertyChanged("PL0_120");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_150
        {
            get { return this._l0_150; }
            set
            {
                this._l0_150 = value;
                OnPropertyChanged("PL0_150");
            }
        }
        [IgnoreProperty]
        public decimal? PL0_180
        {
            get { return this._l0_180; }
            set
            {
                this._l0_180 = value;
                OnPropertyChanged("PL0_180");
            }
        }
        /// <summary>
        /// Set only by OnValueChangedCals in the shown code; its name is one of the ten that
        /// OnValueChangedCals hands to AutoAvgSd subscribers.
        /// </summary>
        [IgnoreProperty]
        public decimal? PSd1
        {
            get { return this._sd1; }
            set
            {
                this._sd1 = value;
                OnPropertyChanged("PSd1");
            }
        }
        [IgnoreProperty]
        public decimal? PSd3
        {
            get { return this._sd3; }
            set
            {
                this._sd3 = value;
                OnPropertyChanged("PSd3");
            }
        }
        [IgnoreProperty]
        public decimal? PSd7
        {
            get { return this._sd7; }
            set
            {
                this._sd7 = value;
                OnPropertyChanged("PSd7");
            }
        }
        [IgnoreProperty]
        public decimal? PSd14
        {
            get { return this._sd14; }
            set
            {
                this._sd14 = value;
                OnPropertyChanged("PSd14");
            }
        }
        [IgnoreProperty]
        public decimal? PSd28
        {
            get { return this._sd28; }
            set
            {
                this._sd28 = value;
                OnPropertyChanged("PSd28");
            }
        }
        [IgnoreProperty]
        public decimal? PSd60
        {
            get { return this._sd60; }
            set
            {
                this._sd60 = value;
                OnPropertyChanged("PSd60");
            }
        }
        [IgnoreProperty]
        public decimal? PSd90
        {
            get { return this._sd90; }
            set
            {
                this._sd90 = value;
                OnPropertyChanged("PSd90");
            }
        }
        [IgnoreProperty]
        public decimal? PSd120
        {
            get { return this._sd120; }
            set
            {
                this._sd120 = value;
                OnPropertyChanged("PSd120");
            }
        }
        [IgnoreProperty]
        public decimal? PSd150
        {
            get { return this._sd150; }
            set
            {
                this._sd150 = value;
                OnPropertyChanged("PSd150");
            }
        }
        [IgnoreProperty]
        public decimal? PSd180
        {
            get { return this._sd180; }
            set
            {
                this._sd180 = value;
                OnPropertyChanged("PSd180");
            }
        }

        /// <summary>
        /// Sd formula: (overall average - interval average) * 100 / divisor, e.g. AvgL 10.5, AvgL7
        /// 10.2, L0_7 50 gives 0.3 * 100 / 50 = 0.6. There is no zero check here; decimal division
        /// by zero throws DivideByZeroException, so every caller tests the divisor first.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetSd = (arg1, arg2, arg3) 
        => ((arg1 - arg2) * 100) / arg3;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test051501DetailEntry2()
            : base()
        {
            // A fresh list on each construction; CopyTo indexes rows by position and relies on
            // both entities holding the same number of rows.
            DetailEntry = new List<Test051501DetailEntry>();
            // AddNewRow stops adding once the count reaches DEATIL_COUNT, so this loop builds
            // exactly three rows numbered 1 to 3.
            while (DetailEntry.Count < DEATIL_COUNT)
            {
                // Each row is wired to this entity's GetAvg and gets the RefreshData delegate held
                // at this moment; a RefreshData assigned later does not reach these rows.
                AddNewRow();
            }
        }

        #endregion

        /// <summary>
        /// 是否要改变度数时计算SD值
        /// </summary>
        /// <param name="propertyName">属性的名称</param>        
        public override void OnValueChangedCals(string propertyName)
        {
            // Any failure in the base call or the calculations below is logged, then rethrown.
            try
            {
                // The base handling runs before the Sd values are recomputed.
                base.OnValueChangedCals(propertyName);
                // Each block recomputes one Sd when its own divisor, its own interval average or
                // the overall average changes, so a change to PAvgL runs all ten blocks while
                // PL0_1 or PAvgL1 runs only this one.
                if (propertyName == "PL0_1" || propertyName == "PAvgL1" || propertyName == "PAvgL")
                {
                    // All three inputs must exist and the divisor must be non-zero; otherwise PSd1
                    // is cleared to null instead of keeping a stale result or dividing by zero.
                    if (PL0_1.HasValue && PAvgL1.HasValue && PAvgL.HasValue && PL0_1 != 0)
                    {
                        // E.g. PAvgL 10.5, PAvgL1 10.2, PL0_1 50: GetSd gives 0.6, and the result
                        // goes through DataConvert.RoundNumeric with 4 as its digit argument
                        // before it is stored through the notifying setter.
                        PSd1 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL1.Value, PL0_1.Value), 4
                            );
                    }
                    else
                    {
                        // Clearing goes through PSd1 as well, so the change to null is notified
                        // like a computed value.
                        PSd1 = null;
                    }
                }
                // Same rule for the 120 interval: PL0_120, PAvgL120 or PAvgL trigger it.
                if (propertyName == "PL0_120" || propertyName == "PAvgL120" || propertyName == "PAvgL")
                {
                    // A zero PL0_120 leads here to null rather than reaching GetSd.
                    if (PL0_120.HasValue && PAvgL120.HasValue && PAvgL.HasValue && PL0_120 != 0)
                    {
                        PSd120 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL120.Value, PL0_120.Value), 4
                            );
                    }
                    else
                    {
                        PSd120 = null;
                    }
                }
                // The blocks are written in text order of the suffixes (1, 120, 14, 150 ...), not
                // in numeric order; each is independent of the others, so the order does not
                // change any result.
                if (propertyName == "PL0_14" || propertyName == "PAvgL14" || propertyName == "PAvgL")
                {
                    if (PL0_14.HasValue && PAvgL14.HasValue && PAvgL.HasValue && PL0_14 != 0)
                    {
                        PSd14 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL14.Value, PL0_14.Value), 4
                            );
                    }
                    else
                    {
                        PSd14 = null;
                    }
                }
                // Same rule for the 150 interval.
                if (propertyName == "PL0_150" || propertyName == "PAvgL150" || propertyName == "PAvgL")
                {
                    if (PL0_150.HasValue && PAvgL150.HasValue && PAvgL.HasValue && PL0_150 != 0)
                    {
                        PSd150 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL150.Value, PL0_150.Value), 4
                            );
                    }
                    else
                    {
                        PSd150 = null;
                    }
                }
                // Same rule for the 180 interval.
                if (propertyName == "PL0_180" || propertyName == "PAvgL180" || propertyName == "PAvgL")
                {
                    if (PL0_180.HasValue && PAvgL180.HasValue && PAvgL.HasValue && PL0_180 != 0)
                    {
                        PSd180 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL180.Value, PL0_180.Value), 4
                            );
                    }
                    else
                    {
                        PSd180 = null;
                    }
                }
                // Same rule for the 28 interval.
                if (propertyName == "PL0_28" || propertyName == "PAvgL28" || propertyName == "PAvgL")
                {
                    if (PL0_28.HasValue && PAvgL28.HasValue && PAvgL.HasValue && PL0_28 != 0)
                    {
                        PSd28 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL28.Value, PL0_28.Value), 4
                            );
                    }
                    else
                    {
                        PSd28 = null;
                    }
                }
                // Same rule for the 3 interval.
                if (propertyName == "PL0_3" || propertyName == "PAvgL3" || propertyName == "PAvgL")
                {
                    if (PL0_3.HasValue && PAvgL3.HasValue && PAvgL.HasValue && PL0_3 != 0)
                    {
                        PSd3 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL3.Value, PL0_3.Value), 4
                            );
                    }
                    else
                    {
                        PSd3 = null;
                    }
                }
                // Same rule for the 60 interval.
                if (propertyName == "PL0_60" || propertyName == "PAvgL60" || propertyName == "PAvgL")
                {
                    if (PL0_60.HasValue && PAvgL60.HasValue && PAvgL.HasValue && PL0_60 != 0)
                    {
                        PSd60 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL60.Value, PL0_60.Value), 4
                            );
                    }
                    else
                    {
                        PSd60 = null;
                    }
                }
                // Same rule for the 7 interval.
                if (propertyName == "PL0_7" || propertyName == "PAvgL7" || propertyName == "PAvgL")
                {
                    if (PL0_7.HasValue && PAvgL7.HasValue && PAvgL.HasValue && PL0_7 != 0)
                    {
                        PSd7 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL7.Value, PL0_7.Value), 4
                            );
                    }
                    else
                    {
                        PSd7 = null;
                    }
                }
                // Same rule for the 90 interval; this is the last of the ten blocks.
                if (propertyName == "PL0_90" || propertyName == "PAvgL90" || propertyName == "PAvgL")
                {
                    if (PL0_90.HasValue && PAvgL90.HasValue && PAvgL.HasValue && PL0_90 != 0)
                    {
                        PSd90 = DataConvert.RoundNumeric(
                            GetSd(PAvgL.Value, PAvgL90.Value, PL0_90.Value), 4
                            );
                    }
                    else
                    {
                        PSd90 = null;
                    }
                }
                // Runs only when the name passed in is itself an Sd name; recomputing an Sd inside
                // this same call does not enter this branch, because propertyName still holds the
                // triggering input name.
                if (propertyName == "PSd1" || propertyName == "PSd120" || propertyName == "PSd14" || propertyName == "PSd150" || propertyName == "PSd180"
                    || propertyName == "PSd28" || propertyName == "PSd3" || propertyName == "PSd60" || propertyName == "PSd7" || propertyName == "PSd90")
                {
                    // nr is null when nobody has subscribed to AutoAvgSd, including after
                    // deserialization, so the check avoids a NullReferenceException.
                    if (nr != null)
                    {
                        // Subscribers receive the Sd property name, e.g. "PSd7", and can tell from
                        // it which interval changed.
                        nr(propertyName);
                    }
                }
                // RefreshData is called on every pass, whatever the property name, even when
                // nothing was recomputed.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Message and stack trace are written through LogManage before the exception goes
                // back to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 取得平均值
        /// </summary>
        /// <param name="propertyName">属性的名称</param>        
        public void GetAvg(string propertyName)
        {
            // Called through each row's GetAvg event; the name chooses which row column to
            // average, and any name other than the eleven listed below changes nothing.
            try
            {
                #region PL
                // The PL column feeds the overall average PAvgL, which in turn feeds every Sd
                // value.
                if (propertyName == "PL")
                {
                    // Reads the PL value of every row in list order, so the list holds one entry
                    // per row, null included.
                    List<decimal?> lst = DetailEntry.Select(o => o.PL).ToList();
                    // An average is produced only when every one of the DEATIL_COUNT rows has a
                    // value, e.g. readings 1.2, 1.3 and null leave PAvgL null instead of averaging
                    // two rows.
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        // TestCalculate.GetAve receives the full list; ave.Value on the next line
                        // assumes it returns a value for three non-null entries.
                        decimal? ave = TestCalculate.GetAve(lst);
                        // Stored through the notifying setter after DataConvert.RoundNumeric with
                        // 2 as its digit argument, so the change to PAvgL is notified.
                        PAvgL = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        // A missing reading clears the average, which lets OnValueChangedCals
                        // clear the dependent Sd values when the PAvgL notification reaches it.
                        PAvgL = null;
                    }
                }
                #endregion
                #region PL1
                // The PL1 column feeds PAvgL1 and, through it, PSd1.
                if (propertyName == "PL1")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL1).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL1 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL1 = null;
                    }
                }
                #endregion
                #region PL120
                // The PL120 column feeds PAvgL120 and PSd120.
                if (propertyName == "PL120")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL120).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL120 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL120 = null;
                    }
                }
                #endregion
                #region PL14
                // The PL14 column feeds PAvgL14 and PSd14.
                if (propertyName == "PL14")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL14).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL14 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL14 = null;
                    }
                }
                #endregion
                #region PL150
                // The PL150 column feeds PAvgL150 and PSd150.
                if (propertyName == "PL150")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL150).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL150 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL150 = null;
                    }
                }
                #endregion
                #region PL180
                // The PL180 column feeds PAvgL180 and PSd180.
                if (propertyName == "PL180")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL180).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL180 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL180 = null;
                    }
                }
                #endregion
                #region PL28
                // The PL28 column feeds PAvgL28 and PSd28.
                if (propertyName == "PL28")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL28).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL28 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL28 = null;
                    }
                }
                #endregion
                #region PL3
                // The PL3 column feeds PAvgL3 and PSd3.
                if (propertyName == "PL3")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL3).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL3 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL3 = null;
                    }
                }
                #endregion
                #region PL60
                // The PL60 column feeds PAvgL60 and PSd60.
                if (propertyName == "PL60")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL60).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL60 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL60 = null;
                    }
                }
                #endregion
                #region PL7
                // The PL7 column feeds PAvgL7 and PSd7.
                if (propertyName == "PL7")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL7).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL7 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL7 = null;
                    }
                }
                #endregion
                #region PL90
                // The PL90 column feeds PAvgL90 and PSd90.
                if (propertyName == "PL90")
                {
                    List<decimal?> lst = DetailEntry.Select(o => o.PL90).ToList();
                    if (lst.Where(o => o.HasValue).ToList().Count == DEATIL_COUNT)
                    {
                        decimal? ave = TestCalculate.GetAve(lst);
                        PAvgL90 = DataConvert.RoundNumeric(ave.Value, 2);
                    }
                    else
                    {
                        PAvgL90 = null;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logged the same way as in OnValueChangedCals before the exception is rethrown.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="target">目标实体</param>
        public override void CopyTo(DataSourceItem<Test051501DetailEntry> target)
        {
            // Only a target of this exact type gets the property-by-property copy including rows;
            // any other target falls back to the base class copy.
            if (target is Test051501DetailEntry2)
            {
                var targetmodel = target as Test051501DetailEntry2;
                // Copies values from this entity onto the target wherever a property has the same
                // name and the same type on both sides.
                EntityModelUtil.EntityToModelGroup<Test051501DetailEntry2, Test051501DetailEntry2>(
                            this, targetmodel, (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
                // Rows are copied by position, so the target needs at least as many rows as this
                // entity; two instances built by the constructor both hold three.
                for (int i = 0; i < DetailEntry.Count; i++)
                {
                    // Each row is copied onto the target's row at the same index by the same
                    // name-and-type match, which leaves the target's row objects in place.
                    EntityModelUtil.EntityToModelGroup<Test051501DetailEntry, Test051501DetailEntry>(
                        DetailEntry[i], targetmodel.DetailEntry[i], (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
                }
            }
            else
            {
                // The base copy handles targets that are not of this type.
                base.CopyTo(target);
            }
        }
        /// <summary>
        /// 增加一个行数据，用于测试控制
        /// </summary>
        public override void AddNewRow()
        {
            // Caps the row list at DEATIL_COUNT; further calls return without adding or calling
            // RefreshData.
            if (DetailEntry.Count >= DEATIL_COUNT)
            {
                return;
            }
            Test051501DetailEntry data = new Test051501DetailEntry();
            // ReadTimes is 1-based and follows insertion order: the first row gets 1, the third
            // gets 3.
            data.ReadTimes = DetailEntry.Count + 1;
            // Subscribing here lets the row call this entity's GetAvg with a column name so that
            // column is averaged across all rows.
            data.GetAvg += GetAvg;
            //值改变，计算
            data.RefreshData = RefreshData;
            // The row is added only after it is wired, so it is never in the list without its
            // GetAvg handler.
            DetailEntry.Add(data);
            // RefreshData may be null, e.g. if nothing has assigned it yet, so it is checked
            // before the call.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
