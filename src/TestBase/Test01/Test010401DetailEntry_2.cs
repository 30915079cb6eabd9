/*
 * Holds one detail row of a test whose result p is derived from other readings and recalculated as
 * they change. Each stored value has two properties over the same field. The plain property sets
 * the field silently. The P-prefixed property, marked IgnoreProperty, sets the field and then
 * calls OnValueChangedCals with its own name. That method picks the direct or indirect formula by
 * PIsDirect, writes the result through Pp and fires RefreshData. Edits must go through the P
 * properties for dependent values to update.
 */
using System;
using System.Collections.Generic;
using Utlity;
namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010401DetailEntry_2 : TestDetailGroupBase<Test010401DetailEntry_2>
    {
        private int? _testtimes;
        private decimal? _fload;
        private decimal? _p;
        private decimal? _pntr1;
        private decimal? _pntr2;
        private decimal? _avgpntr;
        private decimal? _f;
        public int? TestTimes
        {
            get { return _testtimes; }
            set { _testtimes = value; }
        }
        public decimal? Fload
        {
            get { return _fload; }
            set { _fload = value; }
        }
        public decimal? p
        {
            get { return _p; }
            set { _p = value; }
        }
        public decimal? Pntr1
        {
            get { return _pntr1; }
            set { _pntr1 = value; }
        }
        public decimal? Pntr2
        {
            get { return _pntr2; }
            set { _pntr2 = value; }
        }
        public decimal? AvgPntr
        {
            get { return _avgpntr; }
            set { _avgpntr = value; }
        }
        public decimal? F
        {
            get { return _f; }
            set { _f = value; }
        }


        /// <summary>
        /// Shares _fload with Fload; only assignments made through this property start a
        /// recalculation.
        /// </summary>
        [IgnoreProperty]
        public decimal? PFload
        {
            get { return _fload; }
            set
            {
                _fload = value;
                OnValueChangedCals("PFload");
            }
        }
        [IgnoreProperty]
        public decimal? Pp
        {
            get { return _p; }
            set
            {
                _p = value;
                OnValueChangedCals("Pp");
            }
        }
        [IgnoreProperty]
        public decimal? PPntr1
        {
            get { return _pntr1; }
            set
            {
                _pntr1 = value;
                OnValueChangedCals("PPntr1");
            }
        }
        [IgnoreProperty]
        public decimal? PPntr2
        {
            get { return _pntr2; }
            set
            {
                _pntr2 = value;
                OnValueChangedCals("PPntr2");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgPntr
        {
            get { return _avgpntr; }
            set
            {
                _avgpntr = value;
                OnValueChangedCals("PAvgPntr");
            }
        }
        [IgnoreProperty]
        public decimal? PF
        {
            get { return _f; }
            set
            {
                _f = value;
                OnValueChangedCals("PF");
            }
        }

        private decimal? _coef;
        private decimal? _pntr;
        public decimal? Coef
        {
            get { return _coef; }
            set { _coef = value; }
        }
        public decimal? Pntr
        {
            get { return _pntr; }
            set { _pntr = value; }
        }
        /// <summary>
        /// Changes the mode without recalculating; only PIsDirect triggers a recalculation.
        /// </summary>
        public bool IsDirect
        {
            get { return _isdirect; }       
            set { _isdirect = value; }
        }
        [IgnoreProperty]
        public decimal? PCoef
        {
            get { return _coef; }
            set
            {
                _coef = value;
                OnValueChangedCals("PCoef");
            }
        }
        [IgnoreProperty]
        public decimal? PPntr
        {
            get { return _pntr; }
            set
            {
                _pntr = value;
                OnValueChangedCals("PPntr");
            }
        }
        [IgnoreProperty]
        public bool PIsDirect
        {
            get { return _isdirect; }
            set
            {
                _isdirect = value;
                OnValueChangedCals("PIsDirect");
            }
        }

        /// <summary>
        /// Averages the two readings with TestCalculate.GetAve and divides by 100. A null average
        /// passes through unchanged; for example, an average of 255 becomes 2.55.
        /// </summary>
        Func<decimal?, decimal?, decimal?> GetAvePntr = (d1,d2)=>
        {
            List<decimal?> avelist = new List<decimal?> { d1, d2 };
            var avePntr = TestCalculate.GetAve(avelist);
            return (avePntr == null) ? avePntr : ((decimal)avePntr / 100);
        };
        /// <summary>
        /// Getp1 returns d1*d2/d3 and Getp2 returns d1/d2, both in decimal. The callers check that
        /// the divisor is non-zero before calling.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> Getp1 = (d1,d2,d3)=>
        {
            return (d1 * d2) / d3;
        };
        Func<decimal, decimal, decimal> Getp2 = (d1,d2)=>
        {
            return d1 / d2;
        };

        /// <summary>
        /// Defaults to false, so a new row uses the indirect formula.
        /// </summary>
        private bool _isdirect = false;
        public Test010401DetailEntry_2()
        {

        }

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                // Direct mode: p = PF / PPntr, rounded to a whole number. It is recalculated only
                // when PF, PPntr or the mode changes, and PPntr1 and PPntr2 are not averaged in
                // this mode.
                if (PIsDirect)
                {
                    if (propertyName == "PF" || propertyName == "PPntr" ||
                        propertyName == "PIsDirect")
                        Pp = (PF != null && PPntr != null && PPntr != 0) ?
                            DataConvert.RoundNumeric(Getp2((decimal)PF, (decimal)PPntr), 0) : (decimal?)null;
                }
                else
                {
                    // Indirect mode: p = PFload × PCoef / PPntr, rounded to a whole number; for
                    // example, 12 × 50 / 3 = 200. Any null input, or a PPntr of 0, clears p.
                    if (propertyName == "PFload" || propertyName == "PCoef" ||
                        propertyName == "PPntr" || propertyName == "PIsDirect")
                        Pp = (PFload != null && PCoef != null && PPntr != null && PPntr != 0) ?
                            DataConvert.RoundNumeric(Getp1((decimal)PFload, (decimal)PCoef, (decimal)PPntr), 0) : (decimal?)null;
                    if (propertyName == "PPntr1" || propertyName == "PPntr2" || propertyName == "PIsDirect")
                    {
                        var pavepntr = GetAvePntr(PPntr1, PPntr2);
                        // Assigning Pp or PAvgPntr re-enters this method under a name that matches
                        // no branch, so the recursion stops after one level. RefreshData still
                        // runs for each nested call.
                        PAvgPntr = (pavepntr == null) ? pavepntr : DataConvert.RoundNumeric((decimal)pavepntr, 2);
                    }
                }
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // Any failure is logged with its message and stack trace, then rethrown to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when the row counts as empty. In direct mode that is only when Pp, PPntr1,
        /// PPntr2, PAvgPntr and PF are all null; otherwise it is only when PFload is null. PCoef
        /// and PPntr are not checked.
        /// </summary>
        public override bool CheckNull()
        {
            if (PIsDirect ?
                (Pp == null && Pp == null && PPntr1 == null && PPntr2 == null && PAvgPntr == null &&
                PF == null) : PFload == null)
            {
                return true;
            }
            return false;
        }
    }
}
