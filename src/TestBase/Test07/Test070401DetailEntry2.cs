/*
 * Computes a percentage result for two duplicate trials from a lime mass, two volume readings and
 * an average molarity supplied from outside, then averages the two percentages. As in the molarity
 * entry, each value has a plain property and a P-prefixed property over the same field, and only
 * the P setters notify. OnValueChangedCals reacts to the notified name in stages: the volume
 * readings give V5, then V5 with the mass and the average molarity gives each trial's percentage,
 * and the two percentages give the average. Setting PAvgMolarity calls OnValueChangedCals
 * directly, so both trial percentages are recomputed from the new molarity.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070401DetailEntry2 : BaseEntry
    {
        [field: NonSerialized]
        public event Action<int> AutoAvgPctCaO;
        /// <summary>
        /// Takes the absolute difference of the two readings, so swapping them gives the same V5.
        /// </summary>
        public Func<decimal, decimal, decimal> GetV = (arg1, arg2) => Math.Abs(arg1 - arg2);
        /// <summary>
        /// Static, so it is shared by all instances. It computes volume × molarity × 0.028 / mass ×
        /// 100; for example, 20.0, 0.2 and 0.5 give 4 × 0.028 = 0.112, then 0.112 / 0.5 × 100 =
        /// 22.4. A zero mass would throw, so callers check for it first.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal> GetPctCaMg = (arg1, arg2, arg3) => arg1 * arg2 * 28.0M * 0.001M / arg3 * 100;

        /// <summary>
        /// The plain accessors write the same fields as the P properties, but silently, with no
        /// recalculation.
        /// </summary>
        public decimal? mLimeFst
        {
            get
            {
                return _mlimefst;
            }
            set
            {

                _mlimefst = value;
            }
        }
        public decimal? V3Fst
        {
            get
            {
                return _v3fst;
            }
            set
            {
                _v3fst = value;
            }
        }

        public decimal? V4Fst
        {
            get
            {
                return _v4fst;
            }
            set
            {
                _v4fst = value;
            }
        }

        public decimal? V5Fst
        {
            get
            {
                return _v5fst;
            }
            set
            {
                _v5fst = value;
            }
        }
        public decimal? PctCaOFst
        {
            get
            {
                return _pctcaofst;
            }
            set
            {
                _pctcaofst = value;
            }
        }
        public decimal? mLimeSnd
        {
            get
            {
                return _mlimesnd;
            }
            set
            {

                _mlimesnd = value;
            }
        }
        public decimal? V3Snd
        {
            get
            {
                return _v3snd;
            }
            set
            {
                _v3snd = value;
            }
        }

        public decimal? V4Snd
        {
            get
            {
                return _v4snd;
            }
            set
            {
                _v4snd = value;
            }
        }

        public decimal? V5Snd
        {
            get
            {
                return _v5snd;
            }
            set
            {
                _v5snd = value;
            }
        }
        public decimal? PctCaOSnd
        {
            get
            {
                return _pctcaosnd;
            }
            set
            {
                _pctcaosnd = value;
            }
        }
        public decimal? AvgPctCaO
        {
            get
            {
                return _avgpctcao;
            }
            set
            {
                _avgpctcao = value;
            }
        }
        /// <summary>
        /// Each P setter notifies with its own name, and OnValueChangedCals compares against these
        /// names.
        /// </summary>
        public decimal? PmLimeFst
        {
            get
            {
                return _mlimefst;
            }
            set
            {

                _mlimefst = value;
                OnPropertyChanged("PmLimeFst");
            }
        }
        public decimal? PV3Fst
        {
            get
            {
                return _v3fst;
            }
            set
            {
                _v3fst = value;
                OnPropertyChanged("PV3Fst");
            }
        }

        public decimal? PV4Fst
        {
            get
            {
                return _v4fst;
            }
            set
            {
                _v4fst = value;
                OnPropertyChanged("PV4Fst");
            }
        }

        public decimal? PV5Fst
        {
            get
            {
                return _v5fst;
            }
            set
            {
                _v5fst = value;
                OnPropertyChanged("PV5Fst");
            }
        }
        public decimal? PPctCaOFst
        {
            get
            {
                return _pctcaofst;
            }
            set
            {
                _pctcaofst = value;
                OnPropertyChanged("PPctCaOFst");
            }
        }
        public decimal? PmLimeSnd
        {
            get
            {
                return _mlimesnd;
            }
            set
            {

                _mlimesnd = value;
                OnPropertyChanged("PmLimeSnd");
            }
        }
        public decimal? PV3Snd
        {
            get
            {
                return _v3snd;
            }
            set
            {
                _v3snd = value;
                OnPropertyChanged("PV3Snd");
            }
        }

        public decimal? PV4Snd
        {
            get
            {
                return _v4snd;
            }
            set
            {
                _v4snd = value;
                OnPropertyChanged("PV4Snd");
            }
        }

        public decimal? PV5Snd
        {
            get
            {
                return _v5snd;
            }
            set
            {
                _v5snd = value;
                OnPropertyChanged("PV5Snd");
            }
        }
        public decimal? PPctCaOSnd
        {
            get
            {
                return _pctcaosnd;
            }
            set
            {
                _pctcaosnd = value;
                OnPropertyChanged("PPctCaOSnd");
            }
        }
        public decimal? PAvgPctCaO
        {
            get
            {
                return _avgpctcao;
            }
            set
            {
                _avgpctcao = value;
                OnPropertyChanged("PAvgPctCaO");
            }
        }
        /// <summary>
        /// Writes only the field, so setting the average molarity here leaves the trial percentages
        /// as they were.
        /// </summary>
        public decimal? AvgMolarity
        {
            get
            {
                return _avgmolarity;
            }
            set
            {
                _avgmolarity = value;


            }
        }
        /// <summary>
        /// Calls OnValueChangedCals directly instead of OnPropertyChanged, so both trial
        /// percentages and RefreshData are recomputed within this setter call.
        /// </summary>
        public decimal? PAvgMolarity
        {
            get
            {
                return _avgmolarity;
            }
            set
            {
                _avgmolarity = value;
                OnValueChangedCals("PAvgMolarity");
            }
        }
        private decimal? _mlimefst;
        private decimal? _v3fst;
        private decimal? _v4fst;
        private decimal? _v5fst;
        private decimal? _pctcaofst;
        private decimal? _mlimesnd;
        private decimal? _v3snd;
        private decimal? _v4snd;
        private decimal? _v5snd;
        private decimal? _pctcaosnd;
        private decimal? _avgpctcao;
        private decimal? _avgmolarity;
        /// <summary>
        /// Each branch handles the inputs of one derived value. The exception handling matches the
        /// molarity entry: log, then rethrow.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                //体积之差体积
                if (propertyName == nameof(PV3Fst) || propertyName == nameof(PV4Fst))
                {
                    // Both readings are required; if either one is cleared, V5 is cleared too, so
                    // no stale percentage survives.
                    if (PV3Fst != null && PV4Fst != null)
                        PV5Fst = DataConvert.RoundNumeric(GetV(PV3Fst.Value, PV4Fst.Value), 1);
                    else
                        PV5Fst = null;
                }
                //体积之差体积
                if (propertyName == nameof(PV3Snd) || propertyName == nameof(PV4Snd))
                {
                    if (PV3Snd != null && PV4Snd != null)
                        PV5Snd = DataConvert.RoundNumeric(GetV(PV3Snd.Value, PV4Snd.Value), 1);
                    else
                        PV5Snd = null;
                }
                //公式CaO% = V5×c(Na2CO3)×0.028/m(CaO)×100 V5-体积之差均值, c(Na2CO3)-Na2CO3摩尔均值 ，m(CaO)-石灰质量
                if (propertyName == nameof(PV5Fst) || propertyName == nameof(PmLimeFst)
                    || propertyName == nameof(PAvgMolarity))
                {
                    // All three inputs must be present and the mass nonzero, otherwise the
                    // percentage becomes null. Because PAvgMolarity feeds both this branch and the
                    // next, a single molarity change updates both trials in the same call.
                    if (PV5Fst != null && PAvgMolarity != null && PmLimeFst != null && PmLimeFst != 0)
                        PPctCaOFst = DataConvert.RoundNumeric(GetPctCaMg(PV5Fst.Value, PAvgMolarity.Value, PmLimeFst.Value), 2);
                    else
                        PPctCaOFst = null;
                }
                //公式CaO% = V5×c(Na2CO3)×0.028/m(CaO)×100 V5-体积之差均值, c(Na2CO3)-Na2CO3摩尔均值 ，m(CaO)-石灰质量
                if (propertyName == nameof(PV5Snd) || propertyName == nameof(PmLimeSnd)
                    || propertyName == nameof(PAvgMolarity))
                {
                    if (PV5Snd != null && PAvgMolarity != null && PmLimeSnd != null && PmLimeSnd != 0)
                        PPctCaOSnd = DataConvert.RoundNumeric(GetPctCaMg(PV5Snd.Value, PAvgMolarity.Value, PmLimeSnd.Value), 2);
                    else
                        PPctCaOSnd = null;
                }

                // Both trial percentages are passed to GetAve even when one is null; a null result
                // clears the average.
                if (propertyName == nameof(PPctCaOFst) || propertyName == nameof(PPctCaOSnd))
                {
                    var list = new List<Nullable<decimal>>();
                    list.Add(PPctCaOFst);
                    list.Add(PPctCaOSnd);
                    var a = TestCalculate.GetAve(list);
                    if (a != null)
                    {
                        // Rounded to two places, the same precision as each trial percentage.
                        PAvgPctCaO = DataConvert.RoundNumeric(a.Value, 2);
                    }
                    else
                    {
                        PAvgPctCaO = null;
                    }

                }
                // RefreshData runs at the end of every call, whichever property triggered it.
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
