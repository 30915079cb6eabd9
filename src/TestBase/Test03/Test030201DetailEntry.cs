/*
 * Holds three sets of specimen readings and derives each set's LossRate and WaterAbsoRate, plus
 * the average of each across the three, as values are entered. Each value has two properties over
 * one backing field: a plain one that only stores, and a P-prefixed one that also calls
 * OnPropertyChanged with its own name. OnValueChangedCals takes a property name, recomputes only
 * the results that depend on it, writes them through the P properties, and then calls the
 * RefreshData delegate. Averages are recomputed only when the method receives a rate's name, so
 * they follow a reading change only if BaseEntry routes that notification back into this method.
 */
using System;
using System.Collections.Generic;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test03
{
    /// <summary>
    /// Marked Serializable; the delegate fields below carry NonSerialized so that a serializer does
    /// not try to serialize the objects their subscribers point to.
    /// </summary>
    [Serializable]
    public class Test030201DetailEntry : BaseEntry
    {
        /// <summary>
        /// Callback invoked at the end of every OnValueChangedCals pass that does not throw, when
        /// one is attached; null means no listener.
        /// </summary>
        [NonSerialized]
        public Test030201EntryRefreshData RefreshData;
        [NonSerialized]
        public Test030201EntryShowAvgMessage RefreshMsg;
        #region 变量定义
        private int _testdata1id;
        private string _testserialid;
        /// <summary>
        /// Fields come in groups of five for each index 1–3: mBefore, mAfter and mWaterSatu
        /// readings, and the LossRate and WaterAbsoRate derived from them; the two Avg fields hold
        /// the averages across the three indexes.
        /// </summary>
        private decimal? _mbefore1;
        private decimal? _mafter1;
        private decimal? _mwatersatu1;
        private decimal? _lossrate1;
        private decimal? _waterabsorate1;
        private decimal? _mbefore2;
        private decimal? _mafter2;
        private decimal? _mwatersatu2;
        private decimal? _lossrate2;
        private decimal? _waterabsorate2;
        private decimal? _mbefore3;
        private decimal? _mafter3;
        private decimal? _mwatersatu3;
        private decimal? _lossrate3;
        private decimal? _waterabsorate3;
        private decimal? _avglossrate;
        private decimal? _avgwaterabsorate;
        #endregion

        #region Model属性

        /// <summary>
        /// These plain accessors write the shared fields without any notification, so values
        /// assigned through them cause no recalculation or refresh; the P-prefixed properties
        /// further down read and write the same fields.
        /// </summary>
        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }
        public decimal? mBefore1
        {
            get
            {
                return _mbefore1;
            }
            set
            {
                _mbefore1 = value;
            }
        }
        public decimal? mAfter1
        {
            get
            {
                return _mafter1;
            }
            set
            {
                _mafter1 = value;
            }
        }
        public decimal? mWaterSatu1
        {
            get
            {
                return _mwatersatu1;
            }
            set
            {
                _mwatersatu1 = value;
            }
        }
        public decimal? LossRate1
        {
            get
            {
                return _lossrate1;
            }
            set
            {
                _lossrate1 = value;
            }
        }
        public decimal? WaterAbsoRate1
        {
            get
            {
                return _waterabsorate1;
            }
            set
            {
                _waterabsorate1 = value;
            }
        }
        public decimal? mBefore2
        {
            get
            {
                return _mbefore2;
            }
            set
            {
                _mbefore2 = value;
            }
        }
        public decimal? mAfter2
        {
            get
            {
                return _mafter2;
            }
            set
            {
                _mafter2 = value;
            }
        }
        public decimal? mWaterSatu2
        {
            get
            {
                return _mwatersatu2;
            }
            set
            {
                _mwatersatu2 = value;
            }
        }
        public decimal? LossRate2
        {
            get
            {
                return _lossrate2;
            }
            set
            {
                _lossrate2 = value;
            }
        }
        public decimal? WaterAbsoRate2
        {
            get
            {
                return _waterabsorate2;
            }
            set
            {
                _waterabsorate2 = value;
            }
        }
        public decimal? mBefore3
        {
            get
            {
                return _mbefore3;
            }
            set
            {
                _mbefore3 = value;
            }
        }
        public decimal? mAfter3
        {
            get
            {
                return _mafter3;
            }
            set
            {
                _mafter3 = value;
            }
        }
        public decimal? mWaterSatu3
        {
            get
            {
                return _mwatersatu3;
            }
            set
            {
                _mwatersatu3 = value;
            }
        }
        public decimal? LossRate3
        {
            get
            {
                return _lossrate3;
            }
            set
            {
                _lossrate3 = value;
            }
        }
        public decimal? WaterAbsoRate3
        {
            get
            {
                return _waterabsorate3;
            }
            set
            {
                _waterabsorate3 = value;
            }
        }
        public decimal? AvgLossRate
        {
            get
            {
                return _avglossrate;
            }
            set
            {
                _avglossrate = value;
            }
        }
        public decimal? AvgWaterAbsoRate
        {
            get
            {
                return _avgwaterabsorate;
            }
            set
            {
                _avgwaterabsorate = value;
            }
        }

        /// <summary>
        /// Each P property shares its backing field with the plain property of the same suffix, so
        /// PmBefore1 and mBefore1 always read the same value; the setter stores first and then
        /// calls OnPropertyChanged with its own name, the same name that OnValueChangedCals matches
        /// on.
        /// </summary>
        public decimal? PmBefore1 { get { return _mbefore1; } set { _mbefore1 = value; OnPropertyChanged("PmBefore1"); } }
        public decimal? PmAfter1 { get { return _mafter1; } set { _mafter1 = value; OnPropertyChanged("PmAfter1"); } }
        public decimal? PmWaterSatu1 { get { return _mwatersatu1; } set { _mwatersatu1 = value; OnPropertyChanged("PmWaterSatu1"); } }
        public decimal? PLossRate1 { get { return _lossrate1; } set { _lossrate1 = value; OnPropertyChanged("PLossRate1"); } }
        public decimal? PWaterAbsoRate1 { get { return _waterabsorate1; } set { _waterabsorate1 = value; OnPropertyChanged("PWaterAbsoRate1"); } }

        public decimal? PmBefore2 { get { return _mbefore2; } set { _mbefore2 = value; OnPropertyChanged("PmBefore2"); } }
        public decimal? PmAfter2 { get { return _mafter2; } set { _mafter2 = value; OnPropertyChanged("PmAfter2"); } }
        public decimal? PmWaterSatu2 { get { return _mwatersatu2; } set { _mwatersatu2 = value; OnPropertyChanged("PmWaterSatu2"); } }
        public decimal? PLossRate2 { get { return _lossrate2; } set { _lossrate2 = value; OnPropertyChanged("PLossRate2"); } }
        public decimal? PWaterAbsoRate2 { get { return _waterabsorate2; } set { _waterabsorate2 = value; OnPropertyChanged("PWaterAbsoRate2"); } }

        public decimal? PmBefore3 { get { return _mbefore3; } set { _mbefore3 = value; OnPropertyChanged("PmBefore3"); } }
        public decimal? PmAfter3 { get { return _mafter3; } set { _mafter3 = value; OnPropertyChanged("PmAfter3"); } }
        public decimal? PmWaterSatu3 { get { return _mwatersatu3; } set { _mwatersatu3 = value; OnPropertyChanged("PmWaterSatu3"); } }
        public decimal? PLossRate3 { get { return _lossrate3; } set { _lossrate3 = value; OnPropertyChanged("PLossRate3"); } }
        public decimal? PWaterAbsoRate3 { get { return _waterabsorate3; } set { _waterabsorate3 = value; OnPropertyChanged("PWaterAbsoRate3"); } }

        public decimal? PAvgLossRate { get { return _avglossrate; } set { _avglossrate = value; OnPropertyChanged("PAvgLossRate"); } }
        public decimal? PAvgWaterAbsoRate { get { return _avgwaterabsorate; } set { _avgwaterabsorate = value; OnPropertyChanged("PAvgWaterAbsoRate"); } }

        /// <summary>
        /// Percentage drop relative to the first argument: with mBefore 200 and mAfter 190, (200 −
        /// 190) × 100 / 200 = 5. Divides by arg1, so callers must rule out a zero first.
        /// </summary>
        Func<decimal, decimal, decimal> GetLossRate = (arg1, arg2) => ((arg1 - arg2) * 100) / arg1;
        /// <summary>
        /// Percentage gain over the second argument: with mWaterSatu 209 and mAfter 190, (209 −
        /// 190) × 100 / 190 = 10. Divides by arg2, the mAfter value, so that is the value checked
        /// for zero.
        /// </summary>
        Func<decimal, decimal, decimal> GetWaterAbsoRate = (arg1, arg2) => ((arg1 - arg2) * 100) / arg2;

        #endregion

        /// <summary>
        /// Recomputes only the results that depend on propertyName and leaves the rest untouched;
        /// an unrecognized name changes nothing and still reaches RefreshData. A result is set to
        /// null, not left stale, whenever one of its inputs is missing.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                decimal? avg;
                if (propertyName == "PmBefore1" || propertyName == "PmAfter1")
                {
                    // Null inputs or a zero PmBefore1 clear the rate; the zero check keeps
                    // GetLossRate from dividing by zero, which throws DivideByZeroException for
                    // decimal.
                    if (PmBefore1 != null && PmAfter1 != null && PmBefore1 != 0)
                    {
                        // Passed to RoundNumeric with 1; for example, 200 and 197 give (3 × 100) /
                        // 200 = 1.5.
                        PLossRate1 = DataConvert.RoundNumeric(GetLossRate(PmBefore1.Value, PmAfter1.Value), 1);
                    }
                    else
                    {
                        PLossRate1 = null;
                    }
                }
                if (propertyName == "PmBefore2" || propertyName == "PmAfter2")
                {
                    if (PmBefore2 != null && PmAfter2 != null && PmBefore2 != 0)
                    {
                        PLossRate2 = DataConvert.RoundNumeric(GetLossRate(PmBefore2.Value, PmAfter2.Value), 1);
                    }
                    else
                    {
                        PLossRate2 = null;
                    }
                }
                if (propertyName == "PmBefore3" || propertyName == "PmAfter3")
                {
                    if (PmBefore3 != null && PmAfter3 != null && PmBefore3 != 0)
                    {
                        PLossRate3 = DataConvert.RoundNumeric(GetLossRate(PmBefore3.Value, PmAfter3.Value), 1);
                    }
                    else
                    {
                        PLossRate3 = null;
                    }
                }
                // PmAfter1 appears in both the LossRate test above and this one, so a change to it
                // recomputes PLossRate1 and PWaterAbsoRate1 in the same call.
                if (propertyName == "PmWaterSatu1" || propertyName == "PmAfter1")
                {
                    // Here the divisor is PmAfter1, so PmAfter1, not PmWaterSatu1, must be
                    // non-zero.
                    if (PmWaterSatu1 != null && PmAfter1 != null && PmAfter1 != 0)
                    {
                        PWaterAbsoRate1 = DataConvert.RoundNumeric(GetWaterAbsoRate(PmWaterSatu1.Value, PmAfter1.Value), 1);
                    }
                    else
                    {
                        PWaterAbsoRate1 = null;
                    }
                }
                if (propertyName == "PmWaterSatu2" || propertyName == "PmAfter2")
                {
                    if (PmWaterSatu2 != null && PmAfter2 != null && PmAfter2 != 0)
                    {
                        PWaterAbsoRate2 = DataConvert.RoundNumeric(GetWaterAbsoRate(PmWaterSatu2.Value, PmAfter2.Value), 1);
                    }
                    else
                    {
                        PWaterAbsoRate2 = null;
                    }
                }
                if (propertyName == "PmWaterSatu3" || propertyName == "PmAfter3")
                {
                    if (PmWaterSatu3 != null && PmAfter3 != null && PmAfter3 != 0)
                    {
                        PWaterAbsoRate3 = DataConvert.RoundNumeric(GetWaterAbsoRate(PmWaterSatu3.Value, PmAfter3.Value), 1);
                    }
                    else
                    {
                        PWaterAbsoRate3 = null;
                    }
                }

                // Reached only when the method is called with a rate's name; the rate setters
                // above call OnPropertyChanged, so the averages follow a reading change only if
                // that notification leads back into this method.
                if (propertyName == "PLossRate1" || propertyName == "PLossRate2" || propertyName == "PLossRate3")
                {
                    // The list may hold nulls for sets whose rate is not computed yet; how GetAve
                    // treats them decides the result, and a null result clears the average instead
                    // of keeping an old one.
                    avg = TestCalculate.GetAve(new List<decimal?> { PLossRate1, PLossRate2, PLossRate3 });

                    if (avg != null)
                    {
                        PAvgLossRate = DataConvert.RoundNumeric(avg.Value, 1);
                    }
                    else
                    {
                        PAvgLossRate = null;
                    }
                }
                if (propertyName == "PWaterAbsoRate1" || propertyName == "PWaterAbsoRate2" || propertyName == "PWaterAbsoRate3")
                {
                    avg = TestCalculate.GetAve(new List<decimal?> { PWaterAbsoRate1, PWaterAbsoRate2, PWaterAbsoRate3 });
                    if (avg != null)
                    {
                        PAvgWaterAbsoRate = DataConvert.RoundNumeric(avg.Value, 1);
                    }
                    else
                    {
                        PAvgWaterAbsoRate = null;
                    }
                }

                // Runs on every call that gets this far, whichever branch fired, so listeners are
                // told to refresh even when nothing was recomputed.
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure; any results set before the exception stay set.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
