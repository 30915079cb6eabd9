/*
 * Computes burn-loss percentages for two parallel determinations of a soil sample and their mean.
 * Each set of three masses (soil, crucible with residue, crucible) feeds one percentage, and each
 * percentage in turn feeds the average, so a single mass change propagates through both steps.
 * Only writes through the P-prefixed properties reach OnValueChangedCals and start this chain; the
 * plain properties share the same fields and just store values.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    #region 细粒土含水率试验
    [Serializable]
    public class Test011101DetailEntry : BaseEntry
    {
        private decimal? _t;

        public decimal? T
        {
            get { return _t; }
            set { _t = value; }
        }

        private decimal? _msoil1;

        public decimal? mSoil1
        {
            get { return _msoil1; }
            set { _msoil1 = value; }
        }

        private decimal? _mresicruc1;

        public decimal? mResiCruc1
        {
            get { return _mresicruc1; }
            set { _mresicruc1 = value; }
        }

        private decimal? _mcruc1;

        public decimal? mCruc1
        {
            get { return _mcruc1; }
            set { _mcruc1 = value; }
        }

        private decimal? _pctburnloss1;

        public decimal? PctBurnLoss1
        {
            get { return _pctburnloss1; }
            set { _pctburnloss1 = value; }
        }

        private decimal? _msoil2;

        public decimal? mSoil2
        {
            get { return _msoil2; }
            set { _msoil2 = value; }
        }

        private decimal? _mresicruc2;

        public decimal? mResiCruc2
        {
            get { return _mresicruc2; }
            set { _mresicruc2 = value; }
        }

        private decimal? _mcruc2;

        public decimal? mCruc2
        {
            get { return _mcruc2; }
            set { _mcruc2 = value; }
        }

        private decimal? _pctburnloss2;

        public decimal? PctBurnLoss2
        {
            get { return _pctburnloss2; }
            set { _pctburnloss2 = value; }
        }

        private decimal? _avgpctburnloss;

        public decimal? AvgPctBurnLoss
        {
            get { return _avgpctburnloss; }
            set { _avgpctburnloss = value; }
        }


        /// <summary>
        /// PT only reports its change to the base class; no calculation here depends on it.
        /// </summary>
        public decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                OnValueChangedCals("PT");
            }
        }

        public decimal? PmSoil1
        {
            get { return _msoil1; }
            set
            {
                _msoil1 = value;
                OnValueChangedCals("PmSoil1");
            }
        }

        public decimal? PmResiCruc1
        {
            get { return _mresicruc1; }
            set
            {
                _mresicruc1 = value;
                OnValueChangedCals("PmResiCruc1");
            }
        }

        public decimal? PmCruc1
        {
            get { return _mcruc1; }
            set
            {
                _mcruc1 = value;
                OnValueChangedCals("PmCruc1");
            }
        }

        public decimal? PPctBurnLoss1
        {
            get { return _pctburnloss1; }
            set
            {
                _pctburnloss1 = value;
                OnValueChangedCals("PPctBurnLoss1");
            }
        }

        public decimal? PmSoil2
        {
            get { return _msoil2; }
            set
            {
                _msoil2 = value;
                OnValueChangedCals("PmSoil2");
            }
        }

        public decimal? PmResiCruc2
        {
            get { return _mresicruc2; }
            set
            {
                _mresicruc2 = value;
                OnValueChangedCals("PmResiCruc2");
            }
        }

        public decimal? PmCruc2
        {
            get { return _mcruc2; }
            set
            {
                _mcruc2 = value;
                OnValueChangedCals("PmCruc2");
            }
        }

        public decimal? PPctBurnLoss2
        {
            get { return _pctburnloss2; }
            set
            {
                _pctburnloss2 = value;
                OnValueChangedCals("PPctBurnLoss2");
            }
        }

        public decimal? PAvgPctBurnLoss
        {
            get { return _avgpctburnloss; }
            set
            {
                _avgpctburnloss = value;
                OnValueChangedCals("PAvgPctBurnLoss");
            }
        }


        /// <summary>
        /// Burn loss in percent from soil mass, residue-plus-crucible mass and crucible mass: the
        /// residue is the second minus the third, and the lost mass over the soil mass gives the
        /// fraction. Example: 10, 30 and 21 leave 9 of residue, a loss of 1 and a result of 10.
        /// Callers must keep the first argument non-zero.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal> GetPctBurnLoss = (arg1, arg2, arg3) => { return (arg1 - (arg2 - arg3)) * 100 / arg1; };

        public static Func<decimal, decimal, decimal> GetAvg = (w1, w2) => { return (w1 + w2) / 2; };


        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (
                (propertyName ==
                 "PmSoil1") || (propertyName ==
                                "PmResiCruc1") || (propertyName ==
                                                   "PmCruc1"))
            {
                // All three masses must be present and the soil mass non-zero, or the division in
                // GetPctBurnLoss would fail; otherwise the percentage is cleared rather than left
                // stale. The result is rounded to 4 places.
                if (PmSoil1 != null && PmResiCruc1 != null && PmCruc1 != null && PmSoil1.Value != 0)
                {
                    // Assigning PPctBurnLoss1 re-enters this method under that name, which runs
                    // the average branch below.
                    PPctBurnLoss1 = DataConvert.RoundNumeric(GetPctBurnLoss(PmSoil1.Value, PmResiCruc1.Value, PmCruc1.Value), 4);
                }
                else
                {
                    PPctBurnLoss1 = null;
                }

            }

            if (
                (propertyName ==
                 "PmSoil2") || (propertyName ==
                                "PmResiCruc2") || (propertyName ==
                                                   "PmCruc2"))
            {
                // The second determination follows the same rule as the first.
                if (PmSoil2 != null && PmResiCruc2 != null && PmCruc2 != null && PmSoil2.Value != 0)
                {
                    PPctBurnLoss2 = DataConvert.RoundNumeric(GetPctBurnLoss(PmSoil2.Value, PmResiCruc2.Value, PmCruc2.Value), 4);
                }
                else
                {
                    PPctBurnLoss2 = null;
                }

            }
            if ((propertyName ==
                 "PPctBurnLoss1") || (propertyName ==
                                      "PPctBurnLoss2"))
            {
                // GetAve receives both percentages, nulls included; a null mean clears the
                // average, otherwise it is rounded to 4 places. Setting PAvgPctBurnLoss re-enters
                // this method but matches no branch, so the chain stops there.
                var v = TestCalculate.GetAve(new List<decimal?>() { PPctBurnLoss1, PPctBurnLoss2 });
                if (v == null)
                {
                    PAvgPctBurnLoss = null;
                }
                else
                {
                    PAvgPctBurnLoss = DataConvert.RoundNumeric(v.Value, 4);
                }

            }
        }
    }
    #endregion
}
