/*
 * Holds a detail row with up to three swelling trials: each pair of before and after volumes gives
 * a growth rate, and the available rates give an average. Every value has a plain property and a
 * P-prefixed twin over the same field. Only the P-prefixed setters call OnPropertyChanged, each
 * with its own name, and OnValueChangedCals runs the base handling first and then matches those
 * names. A volume change recomputes that trial's rate, and the rate setters raise names that the
 * same method maps to the average. The SpecCase texts take part in no calculation.
 */
using System;
using System.Collections.Generic;
using Utlity;


namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test022301DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Backing fields shared by each plain property and its P-prefixed twin; the suffix 1 to 3
        /// selects the trial.
        /// </summary>
        private System.Nullable<decimal> _vbefore1;
        private System.Nullable<decimal> _vafter1;
        private System.Nullable<decimal> _exparate1;
        private string _speccase1;
        private System.Nullable<decimal> _vbefore2;
        private System.Nullable<decimal> _vafter2;
        private System.Nullable<decimal> _exparate2;
        private string _speccase2;
        private System.Nullable<decimal> _vbefore3;
        private System.Nullable<decimal> _vafter3;
        private System.Nullable<decimal> _exparate3;
        private string _speccase3;
        private System.Nullable<decimal> _avgexparate;



        /// <summary>
        /// 膨胀量浸水前体积V1（mm）
        /// </summary>
        public System.Nullable<decimal> Vbefore1
        {
            get
            {
                return _vbefore1;
            }
            set
            {
                _vbefore1 = value;
            }
        }

        /// <summary>
        /// Plain accessors like this one write the shared fields without notification, so loading
        /// values through them starts no recalculation.
        /// </summary>
        public System.Nullable<decimal> Vafter1
        {
            get
            {
                return _vafter1;
            }
            set
            {
                _vafter1 = value;
            }
        }


        public System.Nullable<decimal> ExpaRate1
        {
            get
            {
                return _exparate1;
            }
            set
            {
                _exparate1 = value;
            }
        }


        public string SpecCase1
        {
            get
            {
                return _speccase1;
            }
            set
            {
                _speccase1 = value;
            }
        }


        public System.Nullable<decimal> Vbefore2
        {
            get
            {
                return _vbefore2;
            }
            set
            {
                _vbefore2 = value;
            }
        }


        public System.Nullable<decimal> Vafter2
        {
            get
            {
                return _vafter2;
            }
            set
            {
                _vafter2 = value;
            }
        }


        public System.Nullable<decimal> ExpaRate2
        {
            get
            {
                return _exparate2;
            }
            set
            {
                _exparate2 = value;
            }
        }


        public string SpecCase2
        {
            get
            {
                return _speccase2;
            }
            set
            {
                _speccase2 = value;
            }
        }


        public System.Nullable<decimal> Vbefore3
        {
            get
            {
                return _vbefore3;
            }
            set
            {
                _vbefore3 = value;
            }
        }


        public System.Nullable<decimal> Vafter3
        {
            get
            {
                return _vafter3;
            }
            set
            {
                _vafter3 = value;
            }
        }


        public System.Nullable<decimal> ExpaRate3
        {
            get
            {
                return _exparate3;
            }
            set
            {
                _exparate3 = value;
            }
        }


        public string SpecCase3
        {
            get
            {
                return _speccase3;
            }
            set
            {
                _speccase3 = value;
            }
        }


        /// <summary>
        /// Holds the average of the three rates, which OnValueChangedCals writes through
        /// PAvgExpaRate.
        /// </summary>
        public System.Nullable<decimal> AvgExpaRate
        {
            get
            {
                return _avgexparate;
            }
            set
            {
                _avgexparate = value;
            }
        }


        /// <summary>
        /// The P-prefixed setters store the value first and then raise their own name, so any
        /// recalculation reads the new value.
        /// </summary>
        public System.Nullable<decimal> PVbefore1
        {
            get
            {
                return _vbefore1;
            }
            set
            {
                _vbefore1 = value;
                OnPropertyChanged("PVbefore1");
            }
        }


        public System.Nullable<decimal> PVafter1
        {
            get
            {
                return _vafter1;
            }
            set
            {
                _vafter1 = value;
                OnPropertyChanged("PVafter1");
            }
        }


        public System.Nullable<decimal> PExpaRate1
        {
            get
            {
                return _exparate1;
            }
            set
            {
                _exparate1 = value;
                OnPropertyChanged("PExpaRate1");
            }
        }


        /// <summary>
        /// The name PSpecCase1 matches no branch in OnValueChangedCals, so only the base handling
        /// receives it.
        /// </summary>
        public string PSpecCase1
        {
            get
            {
                return _speccase1;
            }
            set
            {
                _speccase1 = value;
                OnPropertyChanged("PSpecCase1");
            }
        }


        public System.Nullable<decimal> PVbefore2
        {
            get
            {
                return _vbefore2;
            }
            set
            {
                _vbefore2 = value;
                OnPropertyChanged("PVbefore2");
            }
        }


        public System.Nullable<decimal> PVafter2
        {
            get
            {
                return _vafter2;
            }
            set
            {
                _vafter2 = value;
                OnPropertyChanged("PVafter2");
            }
        }


        public System.Nullable<decimal> PExpaRate2
        {
            get
            {
                return _exparate2;
            }
            set
            {
                _exparate2 = value;
                OnPropertyChanged("PExpaRate2");
            }
        }


        public string PSpecCase2
        {
            get
            {
                return _speccase2;
            }
            set
            {
                _speccase2 = value;
                OnPropertyChanged("PSpecCase2");
            }
        }


        public System.Nullable<decimal> PVbefore3
        {
            get
            {
                return _vbefore3;
            }
            set
            {
                _vbefore3 = value;
                OnPropertyChanged("PVbefore3");
            }
        }


        public System.Nullable<decimal> PVafter3
        {
            get
            {
                return _vafter3;
            }
            set
            {
                _vafter3 = value;
                OnPropertyChanged("PVafter3");
            }
        }


        public System.Nullable<decimal> PExpaRate3
        {
            get
            {
                return _exparate3;
            }
            set
            {
                _exparate3 = value;
                OnPropertyChanged("PExpaRate3");
            }
        }


        public string PSpecCase3
        {
            get
            {
                return _speccase3;
            }
            set
            {
                _speccase3 = value;
                OnPropertyChanged("PSpecCase3");
            }
        }


        /// <summary>
        /// The average setter raises PAvgExpaRate, a name no branch here reacts to, so setting it
        /// triggers no further calculation in this class.
        /// </summary>
        public System.Nullable<decimal> PAvgExpaRate
        {
            get
            {
                return _avgexparate;
            }
            set
            {
                _avgexparate = value;
                OnPropertyChanged("PAvgExpaRate");
            }
        }



        public override void OnValueChangedCals(String propertyName)
        {
            // Base handling runs first, before any rate or average here is recomputed.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PVafter1" || propertyName == "PVbefore1")
            {
                // A rate is given only when the "after" volume is not smaller than the "before"
                // volume; a shrinkage, a missing reading or a zero "before" clears the rate.
                if (PVafter1 != null && PVbefore1 != null && PVbefore1 != 0 && PVafter1 >= PVbefore1)
                {
                    // For example, before 10 and after 12 give (12−10)×100/10 = 20, which is then
                    // passed to RoundNumeric with 2; the arguments go in the order after, before.
                    PExpaRate1 = Utlity.DataConvert.RoundNumeric(GetExpaRate(PVafter1.Value, PVbefore1.Value), 2);
                }
                else
                {
                    PExpaRate1 = null;
                }
            }

            if (propertyName == "PVafter2" || propertyName == "PVbefore2")
            {
                // Same rule as for trial 1, applied to the second pair of volumes.
                if (PVafter2 != null && PVbefore2 != null && PVbefore2 != 0 && PVafter2 >= PVbefore2)
                {
                    PExpaRate2 = Utlity.DataConvert.RoundNumeric(GetExpaRate(PVafter2.Value, PVbefore2.Value), 2);
                }
                else
                {
                    PExpaRate2 = null;
                }
            }

            if (propertyName == "PVafter3" || propertyName == "PVbefore3")
            {
                // Same rule again, for the third pair of volumes.
                if (PVafter3 != null && PVbefore3 != null && PVbefore3 != 0 && PVafter3 >= PVbefore3)
                {
                    PExpaRate3 = Utlity.DataConvert.RoundNumeric(GetExpaRate(PVafter3.Value, PVbefore3.Value), 2);
                }
                else
                {
                    PExpaRate3 = null;
                }
            }

            // Any rate change rebuilds the average from all three current rates, with null ones
            // passed in the list as well; GetAve decides which of them count.
            if (propertyName == "PExpaRate1" || propertyName == "PExpaRate2" || propertyName == "PExpaRate3")
            {
                var nullableDecimals = new List<Nullable<decimal>>
                {
                    PExpaRate1,
                    PExpaRate2,
                    PExpaRate3,
                };
                var ave = TestCalculate.GetAve(nullableDecimals);

                // A null result from GetAve clears PAvgExpaRate instead of leaving an old average
                // in place.
                if (ave == null)
                {
                    PAvgExpaRate = null;
                }
                else
                {
                    // Rounded with the same digits argument, 2, that is used for each rate.
                    PAvgExpaRate = Utlity.DataConvert.RoundNumeric(ave.Value, 2);
                }
            }
        }

        /// <summary>
        /// Arguments are (after, before); the rate is the percentage growth relative to the
        /// "before" volume. The check above keeps a zero "before" out.
        /// </summary>
        private Func<decimal, decimal, decimal> GetExpaRate =
            (arg1, arg2) => { return (arg1 - arg2) * 100 / arg2; };
    }
}
