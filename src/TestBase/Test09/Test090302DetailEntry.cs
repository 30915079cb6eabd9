/*
 * Records two parallel trials of four masses each and derives a result per trial, plus the average
 * of the two. dRelativeSolv is an input shared by both trials and has a default value. Plain and
 * P-prefixed properties share fields, and only the P setters call OnPropertyChanged.
 * OnValueChangedCals recomputes trial 1, trial 2 or the average depending on the name it is given.
 * A change to PdRelativeSolv recomputes both trials at once.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test09
{
    using Utlity;

    [Serializable]
    public class Test090302DetailEntry : BaseEntry
    {
        private decimal? _mBottle1;
        public decimal? mBottle1
        {
            get { return _mBottle1; }
            set { _mBottle1 = value; }
        }

        private decimal? _mBottleMixture1;
        public decimal? mBottleMixture1
        {
            get { return _mBottleMixture1; }
            set { _mBottleMixture1 = value; }
        }

        private decimal? _mBottleMixtureSolv1;
        public decimal? mBottleMixtureSolv1
        {
            get { return _mBottleMixtureSolv1; }
            set { _mBottleMixtureSolv1 = value; }
        }

        private decimal? _mBottleSolv1;
        public decimal? mBottleSolv1
        {
            get { return _mBottleSolv1; }
            set { _mBottleSolv1 = value; }
        }

        private decimal? _dMaxTheoRelative1;
        public decimal? dMaxTheoRelative1
        {
            get { return _dMaxTheoRelative1; }
            set { _dMaxTheoRelative1 = value; }
        }

        private decimal? _mBottle2;
        public decimal? mBottle2
        {
            get { return _mBottle2; }
            set { _mBottle2 = value; }
        }

        private decimal? _mBottleMixture2;
        public decimal? mBottleMixture2
        {
            get { return _mBottleMixture2; }
            set { _mBottleMixture2 = value; }
        }

        private decimal? _mBottleMixtureSolv2;
        public decimal? mBottleMixtureSolv2
        {
            get { return _mBottleMixtureSolv2; }
            set { _mBottleMixtureSolv2 = value; }
        }

        private decimal? _mBottleSolv2;
        public decimal? mBottleSolv2
        {
            get { return _mBottleSolv2; }
            set { _mBottleSolv2 = value; }
        }

        private decimal? _dMaxTheoRelative2;
        public decimal? dMaxTheoRelative2
        {
            get { return _dMaxTheoRelative2; }
            set { _dMaxTheoRelative2 = value; }
        }

        private decimal? _dAvgMaxTheoRelative;
        public decimal? dAvgMaxTheoRelative
        {
            get { return _dAvgMaxTheoRelative; }
            set { _dAvgMaxTheoRelative = value; }
        }

        /// <summary>
        /// Backing field for dRelativeSolv and PdRelativeSolv. It starts at 1.4642M rather than
        /// null, so the trial checks pass even if the value is never set.
        /// </summary>
        private decimal? _drelativesolv = 1.4642M;

        /// <summary>
        /// Called with arg1 = mBottleMixture, arg2 = mBottle, arg3 = dRelativeSolv, arg4 =
        /// mBottleSolv and arg5 = mBottleMixtureSolv. It returns (arg1 − arg2) × arg3 / ((arg4 −
        /// arg2) − (arg5 − arg1)). The divisor is not tested here, and a zero divisor throws
        /// DivideByZeroException, which is why OnValueChangedCals checks it first.
        /// </summary>
        public decimal GetMaxTheoRelative(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5)
        {
            return ((arg1 - arg2) * arg3 / (arg4 - arg2 - (arg5 - arg1)));
        }

        public decimal? PmBottle1
        {
            get { return _mBottle1; }
            set { _mBottle1 = value; OnPropertyChanged("PmBottle1"); }
        }

        public decimal? PmBottleMixture1
        {
            get { return _mBottleMixture1; }
            set { _mBottleMixture1 = value; OnPropertyChanged("PmBottleMixture1"); }
        }

        public decimal? PmBottleMixtureSolv1
        {
            get { return _mBottleMixtureSolv1; }
            set { _mBottleMixtureSolv1 = value; OnPropertyChanged("PmBottleMixtureSolv1"); }
        }

        public decimal? PmBottleSolv1
        {
            get { return _mBottleSolv1; }
            set { _mBottleSolv1 = value; OnPropertyChanged("PmBottleSolv1"); }
        }

        public decimal? PdMaxTheoRelative1
        {
            get { return _dMaxTheoRelative1; }
            set { _dMaxTheoRelative1 = value; OnPropertyChanged("PdMaxTheoRelative1"); }
        }

        public decimal? PmBottle2
        {
            get { return _mBottle2; }
            set { _mBottle2 = value; OnPropertyChanged("PmBottle2"); }
        }

        public decimal? PmBottleMixture2
        {
            get { return _mBottleMixture2; }
            set { _mBottleMixture2 = value; OnPropertyChanged("PmBottleMixture2"); }
        }

        public decimal? PmBottleMixtureSolv2
        {
            get { return _mBottleMixtureSolv2; }
            set { _mBottleMixtureSolv2 = value; OnPropertyChanged("PmBottleMixtureSolv2"); }
        }

        public decimal? PmBottleSolv2
        {
            get { return _mBottleSolv2; }
            set { _mBottleSolv2 = value; OnPropertyChanged("PmBottleSolv2"); }
        }

        public decimal? PdMaxTheoRelative2
        {
            get { return _dMaxTheoRelative2; }
            set { _dMaxTheoRelative2 = value; OnPropertyChanged("PdMaxTheoRelative2"); }
        }

        public decimal? PdAvgMaxTheoRelative
        {
            get { return _dAvgMaxTheoRelative; }
            set { _dAvgMaxTheoRelative = value; OnPropertyChanged("PdAvgMaxTheoRelative"); }
        }

        public decimal? dRelativeSolv
        {
            get { return _drelativesolv; }
            set { _drelativesolv = value; }
        }

        /// <summary>
        /// Calls OnValueChangedCals directly instead of OnPropertyChanged. Both trials are
        /// therefore recomputed at once, but no notification for PdRelativeSolv itself is raised
        /// here.
        /// </summary>
        public decimal? PdRelativeSolv
        {
            get { return _drelativesolv; }
            set { _drelativesolv = value; OnValueChangedCals("PdRelativeSolv"); }
        }

        /// <summary>
        /// Runs the base handling, then up to three blocks chosen by name. There is no try/catch
        /// here, so an exception from a calculation goes straight to the caller.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PmBottle1" || propertyName == "PmBottleMixture1" || propertyName == "PmBottleMixtureSolv1" || propertyName == "PmBottleSolv1" || propertyName == "PdRelativeSolv")
            {
                // Needs all four masses and dRelativeSolv, and the divisor used by
                // GetMaxTheoRelative must be nonzero; otherwise the trial result is cleared.
                // Example with dRelativeSolv = 1: bottle 100, mixture 600, mixture with solvent
                // 1200 and bottle with solvent 900 give 500 × 1 / ((900 − 100) − (1200 − 600)) =
                // 500 / 200 = 2.5.
                if (PmBottle1 != null && PmBottleMixture1 != null && PmBottleMixtureSolv1 != null && PmBottleSolv1 != null && PdRelativeSolv != null && PmBottleSolv1 - PmBottle1 - (PmBottleMixtureSolv1 - PmBottleMixture1) != 0)
                {
                    PdMaxTheoRelative1 = DataConvert.RoundNumeric(GetMaxTheoRelative(PmBottleMixture1.Value, PmBottle1.Value, PdRelativeSolv.Value, PmBottleSolv1.Value, PmBottleMixtureSolv1.Value), 3);
                }
                else
                {
                    PdMaxTheoRelative1 = null;
                }
            }

            if (propertyName == "PmBottle2" || propertyName == "PmBottleMixture2" || propertyName == "PmBottleMixtureSolv2" || propertyName == "PmBottleSolv2" || propertyName == "PdRelativeSolv")
            {
                // Trial 2 repeats trial 1 with its own masses. The two trials share no input
                // except dRelativeSolv.
                if (PmBottle2 != null && PmBottleMixture2 != null && PmBottleMixtureSolv2 != null && PmBottleSolv2 != null && PdRelativeSolv != null && PmBottleSolv2 - PmBottle2 - (PmBottleMixtureSolv2 - PmBottleMixture2) != 0)
                {
                    PdMaxTheoRelative2 = DataConvert.RoundNumeric(GetMaxTheoRelative(PmBottleMixture2.Value, PmBottle2.Value, PdRelativeSolv.Value, PmBottleSolv2.Value, PmBottleMixtureSolv2.Value), 3);
                }
                else
                {
                    PdMaxTheoRelative2 = null;
                }
            }

            // Averages the two trial results with TestCalculate.GetAve and rounds to 3 places. If
            // GetAve returns null, the average is cleared.
            if (propertyName == "PdMaxTheoRelative1" || propertyName == "PdMaxTheoRelative2")
            {
                // Null trial results are passed in as they are; how they are counted is left to
                // GetAve.
                var avgList = new List<decimal?>() { this.PdMaxTheoRelative1, this.PdMaxTheoRelative2 };
                var temp = TestCalculate.GetAve(avgList);
                if (temp != null)
                {
                    this.PdAvgMaxTheoRelative = DataConvert.RoundNumeric(temp.Value, 3);
                }
                else
                {
                    this.PdAvgMaxTheoRelative = null;
                }
            }
        }
    }
}
